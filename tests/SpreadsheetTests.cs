/*
 * Runs the spreadsheet connector against an HttpListener on the loopback address that answers the
 * way the sheet script does, so fetching, parsing, error logging and certificate checks run
 * without the wider network. The constructor picks a free port and starts Serve on a background
 * task, so each test gets its own listener. Dispose closes that listener, which makes the pending
 * GetContextAsync throw and ends Serve.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>The connector against a small spreadsheet web service on the loopback address.</summary>
public class SpreadsheetTests : IDisposable
{
    private const string PASSWORD = "letmein";
    private readonly HttpListener _service = new HttpListener();
    private readonly string _url;

    public SpreadsheetTests()
    {
        // Binding port 0 lets the system choose a free port, and the probe is stopped so the
        // listener can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        _url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/exec/";
        probe.Stop();
        _service.Prefixes.Add(_url);
        _service.Start();
        Task.Run(Serve);
    }

    // Answers each request as the sheet's script does: the rows of the sheet, or an error text.
    private async Task Serve()
    {
        while (_service.IsListening)
        {
            HttpListenerContext context;
            // Closing the listener makes this wait throw, which ends the loop.
            try { context = await _service.GetContextAsync(); } catch (Exception) { return; }
            var query = context.Request.QueryString;
            // A wrong password gives a quoted error text, and a wrong action or sheet id gives
            // HTML that is not JSON. Otherwise the answer is two rows, and the second row's id
            // echoes the requested sheet name.
            string answer = query["pass"] != PASSWORD ? "\"Incorrect Password.\""
                : query["action"] != "GetData" || query["ssid"] != "sheet-1" ? "<html>Not found</html>"
                : "[{\"id\":\"gate_headline\",\"en\":\"Ask your parents\"},{\"id\":\"" + query["sheet"] + "\",\"en\":\"Settings\"}]";
            // The broken sheet gets status 500 along with the normal body, so a failed request can
            // be tested.
            if (query["sheet"] == "broken") context.Response.StatusCode = 500;
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        _service.Close();
    }

    private GoogleSpreadsheetConnector Connector(string password = PASSWORD)
    {
        return new GoogleSpreadsheetConnector { webServiceUrl = _url, password = password };
    }

    [Fact]
    public void ConnectorReturnsTheRowsOfTheRequestedSheet()
    {
        var rows = Connector().GetSpreadsheetDataAsJson("translations", "sheet-1");

        Assert.Equal(2, rows.Length);
        Assert.Equal("Ask your parents", (string)rows[0]["en"]);
        Assert.Equal("translations", (string)rows[1]["id"]);
    }

    [Fact]
    public void ConnectorGivesNoRowsForAWrongPasswordOrAnAnswerThatIsNotJson()
    {
        // GameHost.errors is static, so it is cleared before this test counts its own errors.
        GameHost.errors.Clear();
        var wrongPassword = Connector("guess");
        Assert.Equal("\"Incorrect Password.\"", wrongPassword.GetSpreadsheetData("translations", "sheet-1"));
        Assert.Null(wrongPassword.GetSpreadsheetDataAsJson("translations", "sheet-1"));
        // Each of the two calls logs the password error once, with the quotes removed.
        Assert.Equal(new[] { "Connection error: Incorrect Password.", "Connection error: Incorrect Password." }, GameHost.errors);

        // sheet-2 is unknown, so the HTML answer cannot be parsed and the third error is logged.
        Assert.Null(Connector().GetSpreadsheetDataAsJson("translations", "sheet-2"));
        Assert.Equal("Data error: could not parse retrieved data as json.", GameHost.errors[2]);
    }

    [Fact]
    public void AFailedRequestThrowsAndTheNextOneFetchesAgain()
    {
        var connector = Connector();
        Assert.Throws<WebException>(() => connector.GetSpreadsheetDataAsJson("broken", "sheet-1"));
        // The failed request leaves nothing behind, and the next fetch still returns both rows.
        Assert.Equal(2, connector.GetSpreadsheetDataAsJson("translations", "sheet-1").Length);
    }

    [Fact]
    public void ACertificateThatNoAuthorityVouchesForIsRefused()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        var chain = new X509Chain();
        // The chain of a self-signed certificate fails to build, and the callback then refuses the
        // certificate because of the chain error.
        Assert.False(chain.Build(certificate));

        Assert.False(Connector().MyRemoteCertificateValidationCallback(this, certificate, chain, SslPolicyErrors.RemoteCertificateChainErrors));
    }
}
