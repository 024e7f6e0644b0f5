/*
 * Holds an expiry value and the organization's license information, both as unparsed strings with
 * no validation; a new instance has both null.
 */
namespace Common.Modals
{
    public class W365AccessTokenInfo
    {
        private string _expireDate;

        /// <summary>
        /// 授权时间
        /// </summary>
        public string expireDate { get => _expireDate; set => _expireDate = value; }
        private string _licenseInfo;

        /// <summary>
        /// 组织的License信息
        /// </summary>
        public string licenseInfo { get => _licenseInfo; set => _licenseInfo = value; }
    }
}
