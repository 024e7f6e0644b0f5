/*
 * Pairs a license identifier with its validity flag, which is stored as a string rather than a
 * bool, so validity checks compare text.
 */
namespace Common.Modals
{
   public class W365LicenseInfo
    {
        private string _id;

        /// <summary>
        /// licenseDetailId
        /// </summary>
        public string id { get => _id; set => _id = value; }
        private string _isValid;

        /// <summary>
        /// License是否有效
        /// </summary>
        public string isValid { get => _isValid; set => _isValid = value; }
    }
}
