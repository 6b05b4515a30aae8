/*
 * Plain data holder that pairs a key's name and press code with its LorritorKeyType, set through
 * the full constructor or the properties.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.Keys
{
    public class LorritorKey
    {
        #region Constructors
        public LorritorKey()
        {
        }
        public LorritorKey(string keyName, string keyPressCode, LorritorKeyType keyType)
        {
            this.keyName = keyName;
            this.keyPressCode = keyPressCode;
            this.keyType = keyType;
        }
        #endregion

        #region Properties
        public string KeyName
        {
            get { return keyName; }
            set { keyName = value; }
        }

        public string KeyPressCode
        {
            get { return keyPressCode; }
            set { keyPressCode = value; }
        }

        public LorritorKeyType KeyType
        {
            get { return keyType; }
            set { keyType = value; }
        }
        #endregion

        #region Private Members
        private string keyName = "";
        private string keyPressCode = "";
        /// <summary>
        /// A key made with the empty constructor has an empty name and press code and is a
        /// FeatureKey until KeyType is set.
        /// </summary>
        private LorritorKeyType keyType = LorritorKeyType.FeatureKey;
        #endregion
    }
}
