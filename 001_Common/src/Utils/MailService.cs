using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Utils
{
    public static class MailService
    {
        public static Task SendMail(string from, string to, string subject, string content, List<string> bccAddresses, string accessKey, string secretKey, bool isHtml)
            => throw new NotImplementedException();
    }
}
