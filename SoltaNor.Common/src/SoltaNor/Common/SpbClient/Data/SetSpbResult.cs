/*
 * Pairs a saved-successfully flag with an Error value; SettingsManager stores one per client GUID
 * and profile name and returns the first failed one.
 */
using SoltaNor.Common.Classes;

namespace SoltaNor.Common.SpbClient.Data
{
    [System.Serializable]
    public class SetSpbResult
    {
        private bool savedSuccessfully;
        private Error setException;

        public bool SavedSuccessfully
        {
            get { return savedSuccessfully; }
            set { savedSuccessfully = value; }
        }

        public Error Exception
        {
            get { return setException; }
            set { setException = value; }
        }

    }
}
