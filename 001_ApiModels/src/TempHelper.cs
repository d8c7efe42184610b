/*
 * Static helpers that build Arabic user-facing text and request strings. GetNotification words an
 * alert reminder by how many days remain. TranslateMoney maps the MoneyKind strings to Arabic
 * labels. QueryString flattens route values into a query string. The two GetSmsMessage overloads
 * assemble a multi-line message and URL-encode the whole of it, ready to place in a request.
 */
using Api.Models.Linking;
using Microsoft.AspNetCore.Routing;
using System;
using System.Linq;
using System.Web;

namespace Api.Models
{
    public static class TempHelper
    {
        public static string GetNotification(AlertModel a)
        {
            // Only the date parts are compared, so the time of day is ignored. A NotifyDate of
            // tomorrow at 08:00 gives 1, and a past date gives a negative count.
            var days = (int)(a.NotifyDate.Date - DateTime.Today).TotalDays;
            var notification = "";
            if (days == 0)
            {
                notification = $"نذكرك بموعد {a.Name} اليوم";
            }
            else if (days == 1)
            {
                notification = $"نذكرك بموعد {a.Name} غدا";
            }
            else
            {
                // Reached for two or more days and also for negative counts, which print as a
                // negative number.
                notification = $"متبقى على {a.Name} {days} يوم";
            }
            return notification;
        }

        public static string TranslateMoney(string kind)
        {
            switch (kind)
            {
                case "Collect":
                    return "تحصيل";
                case "Payment":
                    return "سداد";
                case "Receipt":
                    return "قبض";
                case "Expense":
                    return "صرف";
                case "Withdraw":
                    return "سحب";
                case "Deposit":
                    return "ايداع";
                case "Salary":
                    return "راتب";
                case "Loan":
                    return "سلفة";
                case "Reward":
                    return "مكافاة";
                case "Deduction":
                    return "خصم";
                default:
                    // Any other input, including null or a different letter case, gives an empty
                    // string.
                    return "";
            }
        }
        public static string QueryString(RouteValueDictionary RouteData)
        {
            // Keys are written as they are and values are URL-encoded; Convert.ToString turns a
            // null value into an empty string. There is no leading '?'. For example, page=2 and
            // q="a b" give "page=2&q=a+b".
            return string.Join("&", RouteData.Select(s => $"{s.Key}={HttpUtility.UrlEncode(Convert.ToString(s.Value))}").ToArray());
        }

        public static string GetSmsMessage(SubscriptionModel subscription)
        {
            // CreatedByNavigation, its Organization and Member must all be non-null, and so must
            // ShortName, which is lower-cased at 338.
            var name = subscription.CreatedByNavigation.Organization.Name;
            var link = $"https://client.portal.example/Subscription/PrintInvoice/{subscription.Id}";
            var response = $"\r\nشكرًا للاشتراك في {name}";
            response += $"\r\nيرجى إتباع الرابط التالي لعرض فاتورتك";
            response += $"\r\n{link}";
            var response2 = $"\r\nللدخول إلى حسابك الرجاء أتباع الرابط التالي";
            response2 += $"\r\nhttps://client.portal.example/{subscription.CreatedByNavigation.Organization.ShortName.ToLower()}";
            response2 += $"\r\nرقم الجوال {subscription.Member.Phone}";
            response2 += $"\r\nكلمة المرور {subscription.Member.Password}";
            // The invoice part and the login part are joined with Environment.NewLine, while the
            // lines inside each part use \r\n.
            response += Environment.NewLine + response2;
            // The whole message is encoded at the end, so the Arabic text, line breaks and link
            // characters all become percent or '+' escapes.
            response = HttpUtility.UrlEncode(response);
            return response;
        }
        /// <summary>
        /// Same login text as the subscription overload but without the invoice link. It needs
        /// member.Organization and its ShortName to be non-null.
        /// </summary>
        public static string GetSmsMessage(MemberModel member)
        {
            var name = member.Organization.Name;
            var response = $"\r\nشكرًا للاشتراك في {name}";
            response += $"\r\nللدخول إلى حسابك الرجاء أتباع الرابط التالي";
            response += $"\r\nhttps://client.portal.example/{member.Organization.ShortName.ToLower()}";
            response += $"\r\nرقم الجوال {member.Phone}";
            response += $"\r\nكلمة المرور {member.Password}";
            response = HttpUtility.UrlEncode(response);
            return response;
        }
    }
}
