/*
 * Fetches one worksheet from a web script over HTTPS and keeps the reply both as raw text and as a
 * parsed JSON array. Each public getter stores the ids, runs Connect, which skips overlapping
 * calls, and returns the field that GetData filled. The certificate callback decides which HTTPS
 * connections the request accepts.
 */
using System;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net.Security;

using LitJson;

public class GoogleSpreadsheetConnector
{
	public string webServiceUrl = "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec";
	public string password = "YOUR_PASSWORD";

	public string spreadsheetId;
	public string worksheetName;

	public float maxWaitTime = 30;

	private bool debugMode;

	private string currentStatus;

	/// <summary>
	/// Parsed rows from the last successful fetch; they stay unchanged after a password rejection
	/// or a parse failure, so the JSON getter may return older data or null.
	/// </summary>
	private JsonData[] ssObjects;

	private bool updating;

	private string response;

	public string GetSpreadsheetData(string worksheetName, string spreadsheetId)
	{
		this.worksheetName = worksheetName;
		this.spreadsheetId = spreadsheetId;

		Connect ();

		return response;
	}

	public JsonData[] GetSpreadsheetDataAsJson(string worksheetName, string spreadsheetId)
	{
		this.worksheetName = worksheetName;
		this.spreadsheetId = spreadsheetId;

		Connect ();

		return ssObjects;
	}

	private void Connect()
	{
		// A call made while a fetch is running returns at once, leaving the caller with the
		// previous results.
		if(updating)
			return;

		updating = true;

		try
		{
			GetData ();
		}
		finally
		{
			// Reset in finally so that a failed request doesn't block every later fetch.
			updating = false;
		}
	}

	private void GetData()
	{
		string url = webServiceUrl + "?ssid=" + spreadsheetId + "&sheet=" + worksheetName + "&pass=" + password + "&action=GetData";
		// Same query without the password, used only for the log line.
		string loggedUrl = webServiceUrl + "?ssid=" + spreadsheetId + "&sheet=" + worksheetName + "&action=GetData";

		UnityEngine.Debug.LogFormat ("Retrieving data for url={0}", loggedUrl);

		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
		request.KeepAlive = false;
		request.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
		HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse ();
		using(Stream stream = webResponse.GetResponseStream ())
		{
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			response = reader.ReadToEnd();
		}

		currentStatus = "Connection stablished, parsing data...";

		// The rejection reply is a JSON string literal with its quotes included, so it is matched
		// before parsing.
		if(response == "\"Incorrect Password.\"")
		{
			currentStatus = "Connection error: Incorrect Password.";
			UnityEngine.Debug.LogError(currentStatus);

			return;
		}

		try
		{
			ssObjects = JsonMapper.ToObject<JsonData[]> (response);
		}
		catch
		{
			currentStatus = "Data error: could not parse retrieved data as json.";
			UnityEngine.Debug.LogError (currentStatus);
			UnityEngine.Debug.LogFormat ("{0}", response);

			return;
		}

		currentStatus = "Data Successfully Retrieved!";
	}

	public bool MyRemoteCertificateValidationCallback(System.Object sender,
		X509Certificate certificate,
		X509Chain chain,
		SslPolicyErrors sslPolicyErrors)
	{ 
		bool isOk = true;

		// A host name mismatch or a missing certificate rejects the connection at once.
		if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None) {

			return false;

		}

		// If there are errors in the certificate chain,

		// look at each error to determine the cause.

		if (sslPolicyErrors != SslPolicyErrors.None) {

			for (int i=0; i<chain.ChainStatus.Length; i++) {


				// Entries that only report unknown revocation are skipped. Any other chain status
				// rebuilds the chain with online revocation checks over the whole chain and a
				// one-minute URL timeout, and a failed build rejects the connection.
				if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown) {

					continue;

				}

				chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;

				chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;

				chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan (0, 1, 0);

				chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;

				bool chainIsValid = chain.Build ((X509Certificate2)certificate);

				if (!chainIsValid) {

					isOk = false;

					break;

				}

			}

		}

		return isOk;

	}
}
