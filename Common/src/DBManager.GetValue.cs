/*
 * Turns any value into a single-quoted SQL text literal for the string-built statements of the
 * other DBManager parts, doubling each embedded single quote.
 */
using System;
using System.Threading.Tasks;

namespace Common
{
    /// <summary>
    /// DB  Managerment
    /// </summary>
    public partial class DBManager
    {
        /// <summary>
        /// Convert value to database safe value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static async Task<dynamic> GetValue(dynamic value = null)
        {
            try
            {
                var type = value.GetType();
                if (type != null && type.Name == "String")
                {
                    value = value.Replace("'", "''");
                }
                else if (type != null)
                {
                    string text = Convert.ToString((object)value);
                    if (text != null)
                    {
                        value = text.Replace("'", "''");
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("GetValue", exc);
            }

            // A null value throws at GetType, is logged, and ends here as ''; the text O'Brien
            // becomes 'O''Brien' and the number 5 becomes '5'.
            value = "'" + value + "'";
            return value;
        }
    }
}
