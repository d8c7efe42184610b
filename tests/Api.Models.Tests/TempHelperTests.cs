/*
 * Checks TempHelper's text builders: reminder wording by days left, the Arabic word for a money
 * kind, a query string from route values, and the URL-encoded SMS texts for a subscription and for
 * a member.
 */
using System.Web;
using Api.Models;
using Microsoft.AspNetCore.Routing;
using Xunit;

namespace Api.Models.Tests;

public class TempHelperTests
{
    [Theory]
    [InlineData(0, "نذكرك بموعد Renewal اليوم")]
    [InlineData(1, "نذكرك بموعد Renewal غدا")]
    [InlineData(5, "متبقى على Renewal 5 يوم")]
    public void GetNotification_TellsTodayTomorrowOrDaysLeft(int days, string expected)
    {
        // The 15 hours keep the notify time well inside the target day, so only the day count of
        // 0, 1 or 5 decides the wording.
        var alert = new AlertModel { Name = "Renewal", NotifyDate = DateTime.Today.AddDays(days).AddHours(15) };

        Assert.Equal(expected, TempHelper.GetNotification(alert));
    }

    [Fact]
    public void TranslateMoney_GivesTheArabicWordAndNothingForAnUnknownKind()
    {
        Assert.Equal("سلفة", TempHelper.TranslateMoney(MoneyKind.Loan));
        // A kind with no translation gives an empty string, not null.
        Assert.Equal("", TempHelper.TranslateMoney("Refund"));
    }

    [Fact]
    public void QueryString_JoinsEachKeyAndValue()
    {
        var query = TempHelper.QueryString(new RouteValueDictionary { { "Page", 2 }, { "SearchText", "gate" } });

        Assert.Equal("Page=2&SearchText=gate", query);
    }

    [Fact]
    public void GetSmsMessage_ForASubscription_HasInvoiceLinkPortalPhoneAndPassword()
    {
        var organization = new OrganizationModel { Name = "Palm Club", ShortName = "PALM" };
        var subscription = new SubscriptionModel
        {
            Id = Guid.NewGuid(),
            CreatedByNavigation = new UserModel { Organization = organization },
            Member = new MemberModel { Phone = "0551234567", Password = "4821" },
        };

        // GetSmsMessage returns URL-encoded text, so it is decoded before the checks; the portal
        // link ends in the organization's ShortName in lower case, PALM giving palm.
        var text = HttpUtility.UrlDecode(TempHelper.GetSmsMessage(subscription));

        Assert.Contains("شكرًا للاشتراك في Palm Club", text);
        Assert.Contains($"/Subscription/PrintInvoice/{subscription.Id}", text);
        Assert.Contains("https://client.portal.example/palm", text);
        Assert.Contains("رقم الجوال 0551234567", text);
        Assert.Contains("كلمة المرور 4821", text);
    }

    [Fact]
    public void GetSmsMessage_ForAMember_IsUrlEncodedWithPortalPhoneAndPassword()
    {
        var member = new MemberModel { Phone = "0557654321", Password = "9374", Organization = new OrganizationModel { Name = "Dune", ShortName = "DUNE" } };

        var encoded = TempHelper.GetSmsMessage(member);

        // No raw space shows the text was encoded; the member message, unlike the subscription
        // one, has no invoice link.
        Assert.DoesNotContain(" ", encoded);
        var text = HttpUtility.UrlDecode(encoded);
        Assert.Contains("https://client.portal.example/dune", text);
        Assert.Contains("رقم الجوال 0557654321", text);
        Assert.Contains("كلمة المرور 9374", text);
        Assert.DoesNotContain("PrintInvoice", text);
    }
}
