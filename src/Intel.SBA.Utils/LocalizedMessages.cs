using System.Globalization;
using System.Resources;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Looks up the text of a message id in this assembly's Messages resource, whose keys are the
    /// ids' numeric values. An id with no entry gives its own name.
    /// </summary>
    public static class LocalizedMessages
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("Intel.SBA.Utils.Messages", typeof(LocalizedMessages).Assembly);

        private static CultureInfo _culture;

        /// <summary>
        /// Culture of the localized texts; the current UI culture until one is set.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return _culture ?? CultureInfo.CurrentUICulture; }
            set { _culture = value; }
        }

        public static string GetMessage(MessagesId id)
        {
            return Resources.GetString(((int)id).ToString(CultureInfo.InvariantCulture), Culture) ?? id.ToString();
        }

        /// <summary>
        /// The event's text followed by its description's text.
        /// </summary>
        public static string GetMessage(MessagesId eventId, MessagesId descriptionId)
        {
            if (descriptionId == MessagesId.None)
                return GetMessage(eventId);
            return GetMessage(eventId) + " " + GetMessage(descriptionId);
        }

        public static string GetMessage(NonLocalizedMessagesId id)
        {
            return Resources.GetString(((int)id).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) ?? id.ToString();
        }

        public static string GetUnlocalizedMessage(MessagesId id)
        {
            return Resources.GetString(((int)id).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) ?? id.ToString();
        }
    }
}
