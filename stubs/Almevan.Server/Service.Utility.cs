// Stand-in for the maker's utility service (the global IUtilityService of Almevan.Server.Utility.Interface): events, errors,
// feedback, "did you know" tips and update checks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using Almevan.Server.Utility.Interface;
using Almevan.Shared;
using UtilityFault = Almevan.Server.Utility.Interface.ServerFault;
using UtilityExceptionType = Almevan.Server.Utility.Interface.ServerExceptionType;

namespace Almevan.Server
{
    public partial class Service : IUtilityService
    {
        #region Constants

        private const string TIPS_ACKNOWLEDGED_LOG = "tips-acknowledged.log";
        private const string RELEASE_NOTES_PREFIX = "ReleaseNotes";

        #endregion

        #region IUtilityService

        public void ReportEvent(ReportEventParam param)
        {
            lock (_padlock)
            {
                _store.AppendLog("events.log", DateTime.Now.ToString("s"), param.Context != null ? param.Context.Username : null, param.Context != null ? param.Context.ApplicationCode : null,
                                 param.Name, param.IsLocal ? "local" : param.ServerUrl, param.LibraryPath, param.IsSessionStart, param.ExecutionStart.ToString("s"), param.ExecutionEnd.ToString("s"), param.Parameters);
            }
        }

        public void ReportError(ReportErrorParam param)
        {
            lock (_padlock)
            {
                _store.AppendLog("errors.log", DateTime.Now.ToString("s"), param.Context != null ? param.Context.Username : null, param.Context != null ? param.Context.ApplicationCode : null,
                                 param.MethodName, param.LineId, param.ColumnId, param.ILOffset, param.Message, param.StackTrace);
            }
        }

        public void SendFeedback(SendFeedbackParam param)
        {
            lock (_padlock)
            {
                CallContext context = param.Context ?? new CallContext(null, null, null, null);
                _store.WriteOutbox("feedback", "support", "Feedback on " + context.ApplicationCode + " " + context.Version,
                                   string.Format("From: {0} {1} <{2}>, {3}\n\n{4}", context.FirstName, context.LastName, context.Username, context.Organization, param.Message));
            }
        }

        /// <summary>
        /// Gives the first enabled tip of tips.xml this user has not acknowledged yet; once all are, the one after the
        /// last acknowledged (in turn); none without tips.
        /// </summary>
        public GetDidYouKnowResult GetDidYouKnow(GetDidYouKnowParam param)
        {
            lock (_padlock)
            {
                string username = param.Context != null ? param.Context.Username ?? string.Empty : string.Empty;
                List<DidYouKnowEntry> tips = LoadTips();
                var result = new GetDidYouKnowResult();
                if (tips.Count == 0)
                {
                    return result;
                }

                List<int> acknowledged = _store.ReadLog(TIPS_ACKNOWLEDGED_LOG).Where(p => p[1] == username).Select(p => int.Parse(p[2])).ToList();
                int index = tips.FindIndex(p => !acknowledged.Contains(p.Id));
                if (index < 0)
                {
                    index = (tips.FindIndex(p => p.Id == acknowledged.Last()) + 1) % tips.Count;
                }
                DidYouKnowEntry tip = tips[index];
                tip.Index = index;
                tip.TotalCount = tips.Count;
                result.DidYouKnowEntry = tip;
                return result;
            }
        }

        public AcknowledgeDidYouKnowResult AcknowledgeDidYouKnow(AcknowledgeDidYouKnowParam param)
        {
            lock (_padlock)
            {
                _store.AppendLog(TIPS_ACKNOWLEDGED_LOG, DateTime.Now.ToString("s"), param.Context != null ? param.Context.Username ?? string.Empty : string.Empty, param.Id, param.LearnMoreClicked, param.Duration);
                return new AcknowledgeDidYouKnowResult();
            }
        }

        /// <summary>
        /// Offers, from the releases folder, the newest version of the application (and of each connector sent) that is
        /// greater than the one sent: <c>releases/&lt;code&gt;/&lt;version&gt;/&lt;installer&gt;</c>, with an optional
        /// ReleaseNotes file beside it.
        /// </summary>
        public CheckForUpdateResult CheckForUpdate(CheckForUpdateParam param)
        {
            lock (_padlock)
            {
                var result = new CheckForUpdateResult();
                CallContext context = param.Context;
                CheckForUpdateEntry application = context != null ? FindRelease(context.ApplicationCode, context.Version, null) : null;
                if (application != null)
                {
                    result.CheckForUpdates.Add(application);
                }
                foreach (ConnectorVersion connector in param.ConnectorVersions)
                {
                    CheckForUpdateEntry entry = FindRelease(connector.Name, connector.Version, connector);
                    if (entry != null)
                    {
                        result.CheckForUpdates.Add(entry);
                    }
                }
                return result;
            }
        }

        GetVersionResponse IUtilityService.GetVersion(GetVersionRequest request)
        {
            throw new FaultException<UtilityFault>(new UtilityFault("Not offered by the stand-in.", UtilityExceptionType.Other));
        }

        SendDiagnosticResponse IUtilityService.SendDiagnostic(SendDiagnosticRequest request)
        {
            throw new FaultException<UtilityFault>(new UtilityFault("Not offered by the stand-in.", UtilityExceptionType.Other));
        }

        #endregion

        #region Private methods

        private List<DidYouKnowEntry> LoadTips()
        {
            var tips = new List<DidYouKnowEntry>();
            if (File.Exists(_store.TipsPath))
            {
                foreach (XElement element in XDocument.Load(_store.TipsPath).Root.Elements())
                {
                    var tip = new DidYouKnowEntry();
                    using (XmlReader reader = element.CreateReader())
                    {
                        tip.ReadXml(reader);
                    }
                    if (tip.Enabled)
                    {
                        tips.Add(tip);
                    }
                }
            }
            return tips;
        }

        private CheckForUpdateEntry FindRelease(string code, string currentVersion, ConnectorVersion connector)
        {
            Version current;
            string folder = !string.IsNullOrEmpty(code) && code.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? Path.Combine(_store.ReleasesFolder, code) : null;
            if (folder == null || !Directory.Exists(folder) || !Version.TryParse(currentVersion, out current))
            {
                return null;
            }

            Version newest = null;
            string newestFolder = null;
            foreach (string versionFolder in Directory.GetDirectories(folder))
            {
                Version version;
                if (Version.TryParse(Path.GetFileName(versionFolder), out version) && version > current && (newest == null || version > newest))
                {
                    newest = version;
                    newestFolder = versionFolder;
                }
            }
            string[] files = newestFolder != null ? Directory.GetFiles(newestFolder) : new string[0];
            string installer = files.FirstOrDefault(p => !Path.GetFileName(p).StartsWith(RELEASE_NOTES_PREFIX));
            if (installer == null)
            {
                return null;
            }
            string notes = files.FirstOrDefault(p => Path.GetFileName(p).StartsWith(RELEASE_NOTES_PREFIX));
            return new CheckForUpdateEntry(code, Path.GetFileName(newestFolder), new Uri(installer).AbsoluteUri, notes != null ? new Uri(notes).AbsoluteUri : null, Directory.GetLastWriteTime(newestFolder))
            {
                Enabled = true,
                ConnectorVersion = connector
            };
        }

        #endregion
    }
}
