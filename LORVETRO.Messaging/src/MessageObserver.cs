/*
 * Runs a three-stage pipeline on background threads, for the products passed to
 * StartProcessingForProducts. The receiver fetches messages from a server, the downloader turns
 * them into Email objects, and the creator adds those emails to the mail store through a
 * Redemption session. Stages pass work through two synchronized queues, and a null in a queue
 * tells the next stage to finish. Two ManualResetEvents set the start order, so each queue exists
 * before anyone enqueues into it. The ids of created emails and the finished campaign ids are kept
 * in JSON files between runs, so the same email or campaign is not created twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LORVETRO.Messaging.Redemption;
using MainData;
using MainData.Classes;
using MainData.Enums;

namespace LORVETRO.Messaging
{
    public class MessageObserver : IDisposable
    {
        /// <summary>
        /// Filled once per start from installedProducts and read by the receiver and the guid
        /// getter; a later start after Dispose appends to it, since nothing clears it.
        /// </summary>
        private readonly List<ProductInfo> foundProducts;

        private static MessageObserver instance;

        /// <summary>
        /// Created by the creator thread before it sets creatorThreadInitialized; carries Email
        /// objects, and null as the stop marker.
        /// </summary>
        private Queue emailsToCreateQ;

        /// <summary>
        /// Created by the downloader thread before it sets downloaderThreadInitialized; carries
        /// Message objects, and null once the receiver is done.
        /// </summary>
        private Queue emailsToDownloadQ;

        private ManualResetEvent creatorThreadInitialized;
        private ManualResetEvent downloaderThreadInitialized;

        private Thread outlookMailsCreator;
        private Thread emailsDownloader;
        private Thread messagesReceiver;

        /// <summary>
        /// Stays empty until the first email is ready to publish, then is filled once from the
        /// Redemption session.
        /// </summary>
        private DefaultEmailSettings? defaultEmailSettings;

        private ProductGuidGetter productGuidGetter;

        /// <summary>
        /// Set by the first StartProcessingForProducts call and cleared by Dispose; Wait and
        /// Dispose do nothing while it is false.
        /// </summary>
        public volatile bool IsInitialized = false;

        public static MessageObserver Instance
        {
            get
            {
                if (instance == null)
                    instance = new MessageObserver();

                return instance;
            }
        }

        #region Главная логика

        private MessageObserver()
        {
            this.foundProducts = new List<ProductInfo>();
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// While IsInitialized is true, later calls return at once and their products are ignored.
        /// The events are created before any thread starts because every thread sets or waits on
        /// them. The creator runs in a single-threaded apartment, where the Redemption COM objects
        /// it makes are used.
        /// </summary>
        public void StartProcessingForProducts(List<ProductInfo> installedProducts)
        {
            if (IsInitialized)
                return;

            IsInitialized = true;

            foundProducts.AddRange(installedProducts);
            new RowVersionProvider().ProcessForNewProducts(foundProducts);
            productGuidGetter = new ProductGuidGetter(foundProducts);

            // 1. Стартуем все наши потоки
            creatorThreadInitialized = new ManualResetEvent(false);
            downloaderThreadInitialized = new ManualResetEvent(false);

            outlookMailsCreator = new Thread(this.OutlookMailsCreator);
            outlookMailsCreator.SetApartmentState(ApartmentState.STA);
            outlookMailsCreator.Start();

            emailsDownloader = new Thread(this.EmailsDownloader);
            emailsDownloader.Start();

            messagesReceiver = new Thread(this.MessagesReceiver);
            messagesReceiver.Start();
        }

        #region Создание писем

        private void OutlookMailsCreator()
        {
            this.emailsToCreateQ = Queue.Synchronized(new Queue());

            var emailsToCreate = new List<Email>();
            var previouslySent = LoadPreviouslySent();
            var finishedCampaigns = LoadFinishedCampaign();

            RedemptionObjects redemption = null;

            // One pass takes each email that is due, not yet published and whose id is not in
            // previouslySent. The session and default settings are made lazily on the first such
            // email. If FullyInit fails, the email stays pending for the next pass. Only the first
            // email of a campaign is created. For example, with two due emails in campaign A, the
            // first is added and A joins finishedCampaigns. The second is then marked published
            // without being added.
            var createEmails = new Action<object>(a =>
            {
                if (emailsToCreate.Count == 0)
                    return;

                foreach (var email in CommonHelper.Where(emailsToCreate, x => x.IsTimeToPublish && !x.IsPublished && !previouslySent.Contains(x.Id)))
                {
                    if (redemption == null)
                    {
                        redemption = new RedemptionObjects();
                        GetDefaultEmailSettings(redemption.Session);
                    }

                    if (email.FullyInit(redemption.Session, defaultEmailSettings.Value))
                    {
                        if (CommonHelper.IsNullOrWhiteSpace(email.CampaignID) || !finishedCampaigns.Contains(email.CampaignID))
                            email.IsPublished = OutlookMailCreator.AddEmail(email, redemption.Session);
                        else
                            email.IsPublished = true;

                        // Removing the email and recording its id keep it from being created again
                        // in this run and, once SaveResults writes the list, in later runs.
                        if (email.IsPublished)
                        {
                            emailsToCreate.Remove(email);
                            previouslySent.Add(email.Id);
                            if (!CommonHelper.IsNullOrWhiteSpace(email.CampaignID) && !finishedCampaigns.Contains(email.CampaignID))
                                finishedCampaigns.Add(email.CampaignID);
                        }
                    }
                }
            });

            // The queue now exists, so the downloader may start enqueuing.
            creatorThreadInitialized.Set();
            while (true)
            {
                var needExit = false;

                // A null only sets needExit, and draining goes on, so emails queued behind it are
                // still taken before the final pass and exit.
                while (emailsToCreateQ.Count > 0)
                {
                    var email = (Email)emailsToCreateQ.Dequeue();

                    if (email == null)
                    {
                        needExit = true;
                        continue;
                    }

                    emailsToCreate.Add(email);
                }

                createEmails(null);
                if (needExit)
                    break;

                Thread.Sleep(TimeSpan.FromSeconds(15));
            }

            // The final pass runs before the session is disposed and the lists are saved, so
            // emails made due in the last cycle are included.
            createEmails(null);
            redemption?.Dispose();

            SaveResults(previouslySent, finishedCampaigns, emailsToCreate);
        }

        #endregion

        #region Создание Эмейлов

        private void EmailsDownloader()
        {
            // Blocks until the creator has made emailsToCreateQ, which this thread fills, starting
            // with the stored emails below.
            creatorThreadInitialized.WaitOne();
            this.emailsToDownloadQ = Queue.Synchronized(new Queue());

            var emailsToDownload = new List<Message>();
            // Works over a copy, so messages can be removed inside the loop. A message for which
            // FromUrl gives null stays pending and is retried every 15 seconds until the stop
            // marker arrives.
            var createEmails = new Action<object>(a =>
            {
                foreach (var message in emailsToDownload.ToArray())
                {
                    var email = Email.FromUrl(message, productGuidGetter);
                    if (email != null)
                    {
                        emailsToCreateQ.Enqueue(email);
                        emailsToDownload.Remove(message);
                    }
                }
            });

            // Добавим к емейлам уже за канные успешно скачанные письма
            var emailsPath = Consts.EmailsFolder;
            // Each subdirectory of the emails folder becomes an Email for product -1's guid. These
            // are queued in EmailCompare order ahead of anything new from the server.
            if (Directory.Exists(emailsPath))
            {
                var lst = new List<Email>();
                foreach (var directory in Directory.GetDirectories(emailsPath))
                    lst.Add(new Email(directory, productGuidGetter.GetGuidForProduct(-1), null, null, null, null));

                foreach (var email in CommonHelper.OrderBy(lst, MesageHelper.EmailCompare))
                    emailsToCreateQ.Enqueue(email);
            }

            // The receiver may now fill emailsToDownloadQ.
            downloaderThreadInitialized.Set();
            while (true)
            {
                var needExit = false;

                while (emailsToDownloadQ.Count > 0)
                {
                    var message = (Message)emailsToDownloadQ.Dequeue();
                    if (message == null)
                    {
                        needExit = true;
                        continue;
                    }

                    emailsToDownload.Add(message);
                }

                createEmails(null);
                if (needExit)
                    break;

                Thread.Sleep(TimeSpan.FromSeconds(15));
            }

            createEmails(null);
            // Sent after the final pass, so the creator finishes only after every email this
            // thread produced.
            emailsToCreateQ.Enqueue(null);
        }

        #endregion

        #region Получение сообщений с сервера

        private void MessagesReceiver()
        {
            downloaderThreadInitialized.WaitOne();

            // Makes up to three attempts, repeating only on NeedRepeat. Messages are queued only
            // on Success, skipping fake and expired ones. With three NeedRepeat results there are
            // three calls and two 15-minute pauses, with no pause after the last call.
            for (var i = 0; i < 3; i++)
            {
                List<Message> messages;
                var err = EmailChecker.GetMessages(foundProducts, out messages);
                if (err == ActionResult.Success && messages != null)
                {
                    foreach (var message in CommonHelper.OrderBy(messages, MesageHelper.EmailCompare))
                    {
                        if (message.IsFake)
                            continue;

                        if (message.IsExpired)
                            continue;

                        emailsToDownloadQ.Enqueue(message);
                    }
                }

                if (err != ActionResult.NeedRepeat)
                    break;

                if (i != 2)
                    Thread.Sleep(TimeSpan.FromMinutes(15));
            }

            Thread.Sleep(TimeSpan.FromSeconds(15));
            // The null tells the downloader to make its final pass and then stop.
            emailsToDownloadQ.Enqueue(null);
        }

        #endregion

        /// <summary>
        /// Any exception is logged at Info level and swallowed. After a failed write, the emails'
        /// IsPublished flags are left as the creator set them.
        /// </summary>
        private void SaveResults(List<Guid> sentMessagesIdList, List<string> finishedCampaingnsList, List<Email> emails)
        {
            try
            {
                File.WriteAllText(Consts.PreviouslyGeneratedFile, Newtonsoft.Json.JsonConvert.SerializeObject(sentMessagesIdList));
                File.WriteAllText(Consts.FinishedCampaignFile, Newtonsoft.Json.JsonConvert.SerializeObject(finishedCampaingnsList));

                foreach (var email in emails)
                    email.IsPublished = sentMessagesIdList.Contains(email.Id);
            }
            catch (Exception ex)
            {
                CommonHelper.Logger.Log($"Failed to save previously saved Ids\n{ex}", LogErrorTypes.Info);
            }
        }

        /// <summary>
        /// A missing file, JSON null or a read or parse error all give an empty list, so the
        /// creator starts as if nothing had been sent.
        /// </summary>
        private List<Guid> LoadPreviouslySent()
        {
            try
            {
                if (File.Exists(Consts.PreviouslyGeneratedFile))
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Guid>>(File.ReadAllText(Consts.PreviouslyGeneratedFile)) ?? new List<Guid>();
                return new List<Guid>();
            }
            catch (Exception)
            {
                return new List<Guid>();
            }
        }

        /// <summary>
        /// Falls back to an empty list in the same cases as LoadPreviouslySent.
        /// </summary>
        private List<string> LoadFinishedCampaign()
        {
            try
            {
                if (File.Exists(Consts.FinishedCampaignFile))
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(Consts.FinishedCampaignFile)) ?? new List<string>();
                return new List<string>();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        #region Остальное

        /// <summary>
        /// Joins the threads in pipeline order, so it returns only after the creator has saved its
        /// results.
        /// </summary>
        public void Wait()
        {
            if (!this.IsInitialized)
                return;
            this.messagesReceiver.Join();
            this.emailsDownloader.Join();
            this.outlookMailsCreator.Join();
        }

        #endregion

        /// <summary>
        /// Runs once; later calls return early. The sender is a fixed one-off SMTP entry. The user
        /// label uses the fixed vendor text when the name is UNKNOWN in any case, or when name and
        /// SMTP address are both blank. A name with a blank address gives "name []". The first name
        /// falls back to Customer and the last name to empty. currentUser is released in finally
        /// even if a call throws.
        /// </summary>
        private void GetDefaultEmailSettings(global::Redemption.IRDOSession session)
        {
            if (defaultEmailSettings.HasValue)
                return;

            global::Redemption.RDOAddressEntry currentUser = null;

            try
            {
                var fourTeamEmail = "info@vendor.example";
                var fourTeamDisplayName = "Vendor Corp.";
                var addressType = "SMTP";

                var fourTeamEntryId = session.CreateOneOffEntryID(fourTeamDisplayName, addressType, fourTeamEmail, true, true);

                currentUser = session.CurrentUser;
                var userName = currentUser?.Name;
                var userSmtpAddress = currentUser?.SMTPAddress;
                var userEmail = "UNKNOWN".Equals(userName, StringComparison.CurrentCultureIgnoreCase) || (CommonHelper.IsNullOrWhiteSpace(userName) && CommonHelper.IsNullOrWhiteSpace(userSmtpAddress)) ? "Vendor [info@vendor.example]" : $"{userName} [{userSmtpAddress}]";

                var userFirstName = currentUser?.FirstName ?? "Customer";
                var userLastName = currentUser?.LastName ?? string.Empty;

                defaultEmailSettings = new DefaultEmailSettings(
                    displayName: fourTeamDisplayName,
                    emailAddress: fourTeamEmail,
                    emailType: addressType,
                    smtpEmailAddress: userSmtpAddress,
                    displayUserEmail: userEmail,
                    userFirstName: userFirstName,
                    userLastName: userLastName,
                    toAddressEntryId: fourTeamEntryId);
            }
            finally
            {
                ComAutoreleasePool.ReleaseComObject(currentUser);
            }
        }
        #endregion

        /// <summary>
        /// Aborts the receiver and downloader, then waits until the creator's queue exists before
        /// sending the stop marker. The creator still makes its final pass, disposes the session
        /// and saves before it is joined. Clearing IsInitialized lets StartProcessingForProducts
        /// run again.
        /// </summary>
        public void Dispose()
        {
            if (!IsInitialized)
                return;

            messagesReceiver?.Abort();
            emailsDownloader?.Abort();
            // The aborted downloader may never send the creator its null, so it is sent here; a
            // second null, after the downloader's own, changes nothing.
            emailsDownloader?.Join();
            creatorThreadInitialized.WaitOne();
            emailsToCreateQ.Enqueue(null);
            outlookMailsCreator?.Join();
            IsInitialized = false;
        }
    }
}
