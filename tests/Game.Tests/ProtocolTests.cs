/*
 * Serializes a LoginResponse carrying user data, items, tutorials and a mail with protobuf, parses
 * the bytes back, and checks that the whole message and its nested fields survive the round trip.
 */
using Google.Protobuf;
using Protocol;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void LoginResponseWithUserDataAndMailRoundTrips()
    {
        var user = new ProtoUserData { Level = 12, Chapter = "C2", Star = 3, Gold = 450, Heart = 5, UserName = "tester" };
        user.Items.Add(new UserItem { ItemId = 10001, Quantity = 2 });
        user.FinishedTutorials.Add(7);
        var mail = new MailData { Id = 9, Title = "Gift", Sender = "Team", Content = "hello", Date = "2026-12-18" };
        mail.Items.Add(new UserItem { ItemId = 10002, Quantity = 1 });
        var response = new LoginResponse { ReturnCode = Code.SuccessWithData, UDID = "u-1", UData = user, ABTestId = 2 };
        response.Mails.Add(mail);

        byte[] bytes = response.ToByteArray();
        LoginResponse back = LoginResponse.Parser.ParseFrom(bytes);

        // Generated protobuf messages compare by value, repeated fields included, so this single
        // assert covers every field.
        Assert.Equal(response, back);
        Assert.Equal(450, back.UData.Gold);
        Assert.Equal("Gift", back.Mails[0].Title);
        Assert.Equal(10001, back.UData.Items[0].ItemId);
    }
}
