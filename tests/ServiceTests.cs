/*
 * Checks ServerAccess's sign-in and lookup calls against the service started through StandIn. It
 * covers the token built from the seed key, and the exceptions raised for service error codes and
 * for an address with nothing listening. It also covers how genre and headend replies fill the
 * static lists in JSonParserCollection.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace SolnoLin.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void Start_Click_SignsInWithATokenThatTheServiceAccepts()
        {
            ServerAccess access = StandIn.SignedIn();

            Authenticate session = JSonParserCollection.listAuthenticate[0];
            string hash;
            // The expected token is session id, user id and the lowercase hex SHA-1 of seedkey +
            // "+" + security key, joined with "+"; each byte gives two hex digits, 40 in all.
            using (SHA1 sha = SHA1.Create())
                hash = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(session.strSeedkey + "+stand-in-security-key")).Select(b => b.ToString("x2")));
            Assert.Equal(session.strSessionID + "+" + session.strUserID + "+" + hash, access.tokenKey);

            access.getHeadend("us", "10001");
            Assert.NotEmpty(JSonParserCollection.listHeadend);
        }

        [Fact]
        public void SignInErrors_WrongSecurityKeyWrongAppKeyAndNoService()
        {
            StandIn.Start();
            // A wrong security key does not stop Start_Click; only the first later call fails,
            // when the service rejects the token with "Invalid Session Token".
            Constants.CONST_SECKEY = "wrong-security-key";
            ServerAccess access = new ServerAccess();
            access.Start_Click();
            Assert.Equal("Invalid Session Token", Assert.Throws<Exception>(() => access.getHeadend("us", "10001")).Message);

            StandIn.Start();
            Constants.CONST_APPKEY = "wrong-app-key";
            access = new ServerAccess();
            // A wrong app key fails already at sign-in, with the service's error message as the
            // exception text.
            Assert.Equal("Invalid AppKey", Assert.Throws<Exception>(() => access.Start_Click()).Message);

            StandIn.Start();
            // Nothing listens on the chosen port, so sign-in fails with
            // MessageConstants.NetworkIssue instead of a service error message.
            StandIn.PointAt("http://127.0.0.1:" + StandIn.FreePort() + "/");
            access = new ServerAccess();
            Assert.Equal(MessageConstants.NetworkIssue, Assert.Throws<Exception>(() => access.Start_Click()).Message);
        }

        [Fact]
        public void GetGenre_FillsGenresAndRepGenres()
        {
            StandIn.SignedIn().getGenre("us");

            Assert.Equal(new[] { "News", "Movies", "Drama" }, JSonParserCollection.listGenerInfo.Select(g => g.Name));
            Assert.Equal("20", JSonParserCollection.listGenerInfo[2].rep_id);
            Assert.Equal(new[] { "10", "20" }, JSonParserCollection.lstRep_Gener.Select(g => g.rep_id));
            Assert.Equal("Entertainment", JSonParserCollection.lstRep_Gener[1].Name);
        }

        [Fact]
        public void GetHeadend_LeavesOutAHeadendWhoseOnlyDeviceIsX()
        {
            ServerAccess access = StandIn.SignedIn();
            access.getHeadend("us", "10001");

            // Zip 10001 yields exactly one headend, M100; its device types Y and P are kept in the
            // reply's order.
            Headend headend = Assert.Single(JSonParserCollection.listHeadend);
            Assert.Equal("M100", headend.strMsoID);
            Assert.Equal("Metro Cable", headend.strName);
            Assert.Equal("HE100", headend.strHeadendID);
            Assert.Equal("N", headend.strDtv);
            Assert.Equal("Springfield", headend.strCity);
            Assert.Equal(new[] { "Y", "P" }, headend.lstDevType);

            // An unknown country comes back from the service as an error, which getHeadend raises
            // as an Exception carrying that message.
            Assert.Equal("Invalid Country", Assert.Throws<Exception>(() => access.getHeadend("zz", "10001")).Message);
        }

        [Fact]
        public void GetheadendCountry_FillsEveryHeadendOfTheCountry()
        {
            StandIn.SignedIn().getheadend_country("ca");

            Headend_Country headend = Assert.Single(JSonParserCollection.listHeadend_Country);
            Assert.Equal("M300", headend.ChannelID);
            Assert.Equal("Maple Cable", headend.ChannelName);
            Assert.Equal("cable", headend.ServiceType);
            Assert.Equal("HE300", headend.HeadendID);
            Assert.Equal("N", headend.Head_dtv);
            Assert.Equal("Toronto", headend.City);
        }
    }
}
