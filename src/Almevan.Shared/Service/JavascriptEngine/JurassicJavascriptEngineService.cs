/*
 * Runs user-supplied JavaScript on the Jurassic engine and supplies ready-made sample scripts.
 * Each run gets a fresh engine that exposes the caller's context, callback and log hooks, base64
 * helpers, and XML, HTTP and network-connection objects as globals. The parameterless constructor
 * builds default adapters and takes network connections from the application-wide settings. The
 * injecting constructor leaves the connection list null until WithNetworkConnections is called, so
 * that call has to come before Execute.
 */
using Almevan.Shared.Adapters;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.Util;
using Jurassic;
using System;
using System.Collections.Generic;

namespace Almevan.Shared.Service.JavascriptEngine
{
	public class JurassicJavascriptEngineService : IJavascriptEngineService<IJurassicJavascriptEngineContext>
	{
		private readonly IAppSettingsAdapter _appSettingsAdapter;
		/// <summary>
		/// Not readonly, because WithNetworkConnections can replace the list after construction; it
		/// is handed to each new engine's NetworkConnections object.
		/// </summary>
		private IList<NetworkConnection> _networkConnections;
		private readonly INetworkUtil _networkUtil;

		public JurassicJavascriptEngineService()
		{
			_appSettingsAdapter = new AppSettingsAdapter();
			_networkUtil = new NetworkUtilAdapter();

			WithNetworkConnections(ApplicationContext.Instance.CommonSettings.NetworkConnections);
		}

		public JurassicJavascriptEngineService(IAppSettingsAdapter appSettingsAdapter, INetworkUtil networkUtil)
		{
			_appSettingsAdapter = appSettingsAdapter;
			_networkUtil = networkUtil;
		}

		/// <summary>
		/// Returns this so it can be chained straight after the injecting constructor.
		/// </summary>
		public JurassicJavascriptEngineService WithNetworkConnections(IList<NetworkConnection> networkConnections)
		{
			_networkConnections = networkConnections;
			return this;
		}

		public void Execute(string script, IJurassicJavascriptEngineContext context, Action<string> callback, Action<string> log)
		{
			// A null callback becomes a no-op and a null log writes to the console, so scripts can
			// call both globals without checking whether the caller supplied them.
			if (callback == null)
				callback = (x) => { };
			if (log == null)
				log = Console.WriteLine;

			// A new engine per call keeps globals and script state from carrying over between
			// runs; EnableExposedClrTypes lets scripts work with the .NET objects registered
			// below.
			ScriptEngine engine = new ScriptEngine() { EnableExposedClrTypes = true };
			// The context is given the engine before the script runs, so it can already use it
			// when the script first touches it.
			context.WithEngine(engine);

			//Global variables and functions
			engine.SetGlobalValue("context", context);
			engine.SetGlobalFunction("callback", callback);
			engine.SetGlobalFunction("log", log);

			//Functions
			engine.SetGlobalFunction("atob", (Func<string, string>)Base64Decode);
			engine.SetGlobalFunction("btoa", (Func<string, string>)Base64Encode);

			//Objects
			engine.SetGlobalValue("XML", new XmlParserObjectInstance(engine));
			engine.SetGlobalValue("HTTP", new HttpObjectInstance(engine, _networkUtil));
			// Uses whatever list _networkConnections holds at this moment, so a later
			// WithNetworkConnections call affects only later runs.
			engine.SetGlobalValue("NetworkConnections", new NetworkConnectionsObjectInstance(engine, _networkConnections, _appSettingsAdapter));

			//Execute script
			engine.Execute(script);
		}

		public string Base64Decode(string base64)
		{
			return Base64Util.DecodeFromBase64(base64);
		}

		public string Base64Encode(string value)
		{
			return Base64Util.EncodeToBase64(value);
		}

		/// <summary>
		/// Builds a new list on each call, holding three read-only samples: a direct HTTP GET, a
		/// GET through the default web service connection, and an XML lookup.
		/// </summary>
		public List<JsScript> GetSampleScripts()
		{
			string httpSample = @"//Create an HTTP request using the provided HTTP GET method and full resource url, https://fhir-server.example/fhir/Patient.
var request = HTTP.create('GET', 'https://fhir-server.example/fhir_r4/Patient/');

//Add the Accept header with the value application/fhir+json to the request.
request.setHeader('Accept', 'application/fhir+json');

//Send the HTTP request.
var result = request.send();

//Obtain the HTTP result's body - a Bundle of Patient Resources.
var body = result.body;

//Return the body.
callback(body);";

			string httpSampleWithNetworkConnection = @"//Obtain the Default Web Service network connection.
//Note: If the Default Web Service connection is not set (Tools -> Default Connections -> Web Service), this code will cause and error at runtime.
var networkConnection = NetworkConnections.getDefaultWebServiceConnection();

//Create an HTTP request using the provided GET request method, the Default Web Service network connection and the path /Patient, creating a request to https://fhir-server.example/fhir_r4/Patient.
var request = HTTP.createFromNetworkConnection('GET', networkConnection, '/Patient');

//Send the HTTP request.
var result = request.send();

//Obtain the HTTP result's body - a Bundle of Patient Resources.
var body = result.body;

//Return the body.
callback(body);";

			string xmlSample = @"//Create an XML document.
var xmlDocument = `<MSH>
<MSH.9>ADT_A01</MSH.9>
</MSH>`;

//Parse the XML string into an XPathNavigator to read its properties and values.
var xml = XML.parse(xmlDocument);

//Get the first instance of an MSH.9 XML node.
var msh9 = xml.selectFirst('//MSH.9');

//Get the value of the MSH.9 node - ADT_A01.
var value = msh9.value;

//Return the MSH.9 value.
callback(value);";

			return new List<JsScript>()
			{
				CreateSampleScript("Basic HTTP Send", "Send an HTTP GET request to a provided url and capture its response body", httpSample),
				CreateSampleScript("HTTP Send through network connection", "Send an HTTP GET request to a provided network connection and capture its response body", httpSampleWithNetworkConnection),
				CreateSampleScript("Basic XML parsing", "Parse an XML document and capture the value of one of its nodes", xmlSample)
			};
		}

		/// <summary>
		/// Every sample is enabled, read-only and placed in the same group, which keeps them
		/// together and apart from user scripts.
		/// </summary>
		private JsScript CreateSampleScript(string name, string description, string script) {
			return new JsScript()
			{
				Enabled = true,
				Name = name,
				Description = description,
				IsReadOnly = true,
				GroupName = "Almevan Samples",
				Script = script
			};
		}
	}
}
