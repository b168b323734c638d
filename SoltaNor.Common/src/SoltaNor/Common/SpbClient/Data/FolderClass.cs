/*
 * Folder kinds as fixed integers: 0 to 22 carry ol-prefixed names, and 23 to 29 add a second group
 * of short category names.
 */
using System;

namespace SoltaNor.Common.SpbClient.Data
{
    [Serializable]
    public enum FolderClass
    {
        /// <summary>
        /// Each value is given explicitly, so adding or moving a member does not renumber the
        /// others.
        /// </summary>
        olFolderDeletedItems = 0,
        olFolderOutbox = 1,
        olFolderSentMail = 2,
        olFolderInbox = 3,
        olFolderCalendar = 4,
        olFolderContacts = 5,
        olFolderJournal = 6,
        olFolderNotes = 7,
        olFolderTasks = 8,
        olFolderDrafts = 9,
        olPublicFoldersAllPublicFolders = 10,
        olFolderConflicts = 11,
        olFolderSyncIssues = 12,
        olFolderLocalFailures = 13,
        olFolderServerFailures = 14,
        olFolderJunk = 15,
        olFolderRssSubscriptions = 16,
        olFolderToDo = 17,
        olFolderManagedEmail = 18,
        olFolderSuggestedContacts = 19,
        olPublicFoldersFavorites = 20,
        olFolderArchive = 21,
        olFolderAllItemsSearch = 22,

        /// <summary>
        /// Mail begins the second group right after 22, and these are separate values from the
        /// first group, so Contacts (24) is not olFolderContacts (5).
        /// </summary>
        Mail = 23,

        Contacts = 24,

        Calendar = 25,

        Journal = 26,

        Tasks = 27,

        Note = 28,

        ConversationHistory = 29,
    }
}
