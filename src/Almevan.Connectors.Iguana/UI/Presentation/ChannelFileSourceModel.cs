/*
 * Presents the file-source settings of a ChannelSource as bindable properties for the UI, each
 * reading and writing one field of the wrapped channel's FromFile settings. Every setter compares
 * the incoming value with what is stored and calls the base OnPropertyChanged with a name constant
 * only when something changes, so repeated assignments of the same value stay silent. String
 * setters turn null into an empty string, and most integer setters raise negatives to zero. Two
 * pairs of bool properties show a single enum field as two mutually exclusive choices, and
 * FTPPrivateKeyFile routes to one of two fields depending on FTPProtocolType. GetObjectFromModel
 * returns the wrapped ChannelSource so the edited settings can be used as a whole.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
   /// <summary>
   /// Source-side counterpart of ChannelFileModel: the overridden members fill in the shared file
   /// and FTP contract, and the non-override members add settings that only a source channel has,
   /// such as polling, minimum file age and what happens to files after processing or download.
   /// </summary>
   public class ChannelFileSourceModel : ChannelFileModel
   {
      /// <summary>
      /// Names passed to OnPropertyChanged; each string equals the name of the property it
      /// announces, so a listener that matches on the name finds the right property, and renaming a
      /// property without changing its constant leaves that listener unaware of changes.
      /// </summary>
      public static string PROPERTY_POLL_TIME = "PollTime";

      public static string PROPERTY_FILE_EXTENSIONS = "FileExtensions";

      public static string PROPERTY_MINIMUM_FILE_AGE = "MinimumFileAge";

      public static string PROPERTY_PROCESSED_FILES_ACTION_DELETE_FILE_SELECTED = "ProcessedFilesActionDeleteFileSelected";

      public static string PROPERTY_PROCESSED_FILES_ACTION_MOVE_FILE_SELECTED = "ProcessedFilesActionMoveFileSelected";

      public static string PROPERTY_PROCESSED_FILES_ERROR_FILE_PATH = "ProcessedFilesErrorFilePath";

      public static string PROPERTY_PROCESSED_FILES_FILE_PATH = "ProcessedFilesFilePath";

      public static string PROPERTY_INPUT_FILE_TYPE = "InputFileType";

      public static string PROPERTY_CUSTOM_MESSAGE_HEADER = "CustomMessageHeader";

      public static string PROPERTY_IGNORED_SEGMENTS = "IgnoredSegments";

      public static string PROPERTY_SEGMENT_DELIMITER_TYPE = "SegmentDelimiterType";

      public static string PROPERTY_REPLACE_MESSAGE_DELIMITER = "ReplaceMessageDelimiter";

      public static string PROPERTY_EOF_CHARACTER = "EOFCharacter";

      public static string PROPERTY_FTP_DOWNLOADED_FILES_ACTION_DELETE_FILE_SELECTED = "FTPDownloadedFilesActionDeleteFileSelected";

      public static string PROPERTY_FTP_DOWNLOADED_FILES_ACTION_MOVE_FILE_SELECTED = "FTPDownloadedFilesActionMoveFileSelected";

      public static string PROPERTY_FTP_DOWNLOADED_FILE_PATH = "FTPDownloadedFilePath";

      /// <summary>
      /// Setting keys this model handles, returned through the Properties override; a single static
      /// set is shared by every instance, so changing its members changes what all source models
      /// report.
      /// </summary>
      public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType>(new ChannelPropertyType[]
      {
         ChannelPropertyType.SrcDirectory,
         ChannelPropertyType.SrcPollTime,
         ChannelPropertyType.SrcExtension,
         ChannelPropertyType.SrcMinimumFileAge,
         ChannelPropertyType.SrcArchiveProcessedFiles,
         ChannelPropertyType.SrcErrorDirectory,
         ChannelPropertyType.SrcProcessedDirectory,
         ChannelPropertyType.SrcFileFormat,
         ChannelPropertyType.SrcCustomHeader,
         ChannelPropertyType.SrcIgnoredSegments,
         ChannelPropertyType.SrcSegmentDelimiter,
         ChannelPropertyType.SrcMessageDelimiter,
         ChannelPropertyType.SrcEncoding,
         ChannelPropertyType.SrcEndOfFile,
         ChannelPropertyType.SrcUseFtp,
         ChannelPropertyType.SrcFtpProtocol,
         ChannelPropertyType.SrcFtpSecureShellPasswordAuthentication,
         ChannelPropertyType.SrcFtpServer,
         ChannelPropertyType.SrcFtpPort,
         ChannelPropertyType.SrcFtpUsername,
         ChannelPropertyType.SrcFtpPassword,
         ChannelPropertyType.SrcFtpSecureShellVerifyHostFingerprint,
         ChannelPropertyType.SrcFtpSecureShellHostFingerprint,
         ChannelPropertyType.SrcFtpPath,
         ChannelPropertyType.SrcFtpSslCertificateKeyFile,
         ChannelPropertyType.SrcFtpSslPrivateKeyFile,
         ChannelPropertyType.SrcFtpSecureShellPrivateKeyFile,
         ChannelPropertyType.SrcFtpSecureShellPublicKeyFile,
         ChannelPropertyType.SrcFtpSslVerifyPeer,
         ChannelPropertyType.SrcFtpSslCertificateAuthorityFile,
         ChannelPropertyType.SrcFtpMaxReconnectsChoiceBox,
         ChannelPropertyType.SrcFtpMaxReconnects,
         ChannelPropertyType.SrcFtpReconnectInterval,
         ChannelPropertyType.SrcFtpDeleteAfterDownload,
         ChannelPropertyType.SrcFtpRemoteDownloadedDir
      });

      /// <summary>
      /// Backing settings object that every property reads and writes; both constructors assign it,
      /// so it is never null once an instance exists.
      /// </summary>
      private ChannelSource _channel;

      /// <summary>
      /// Overrides the base directory and announces the base class's PROPERTY_DIRECTORY name rather
      /// than a constant of this class.
      /// </summary>
      public override string Directory
      {
         get
         {
            return this._channel.FromFile.SrcDirectory;
         }
         set
         {
            // Null becomes an empty string before the comparison, so the stored value is never
            // null from this setter, and assigning null while the stored directory is already
            // empty raises no notification.
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcDirectory))
            {
               this._channel.FromFile.SrcDirectory = value;
               base.OnPropertyChanged(ChannelFileModel.PROPERTY_DIRECTORY);
            }
         }
      }

      /// <summary>
      /// Polling interval as stored in SrcPollTime; the setter does not apply any upper bound.
      /// </summary>
      public int PollTime
      {
         get
         {
            return this._channel.FromFile.SrcPollTime;
         }
         set
         {
            // Negative input is raised to zero, so assigning -5 stores 0, and if 0 is already
            // stored no notification is raised.
            value = ((value >= 0) ? value : 0);
            if (value != this._channel.FromFile.SrcPollTime)
            {
               this._channel.FromFile.SrcPollTime = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_POLL_TIME);
            }
         }
      }

      /// <summary>
      /// Extension filter kept as one free-form string; the setter normalizes null but does not
      /// parse or validate its contents.
      /// </summary>
      public string FileExtensions
      {
         get
         {
            return this._channel.FromFile.SrcExtension;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcExtension))
            {
               this._channel.FromFile.SrcExtension = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FILE_EXTENSIONS);
            }
         }
      }

      /// <summary>
      /// Same zero floor and no-change check as PollTime, applied to SrcMinimumFileAge.
      /// </summary>
      public int MinimumFileAge
      {
         get
         {
            return this._channel.FromFile.SrcMinimumFileAge;
         }
         set
         {
            value = ((value >= 0) ? value : 0);
            if (value != this._channel.FromFile.SrcMinimumFileAge)
            {
               this._channel.FromFile.SrcMinimumFileAge = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_MINIMUM_FILE_AGE);
            }
         }
      }

      /// <summary>
      /// One of two bools over the single enum field SrcArchiveProcessedFiles: this one reads true
      /// only when that field is Delete, and ProcessedFilesActionMoveFileSelected reads true only
      /// when it is Move.
      /// </summary>
      public bool ProcessedFilesActionDeleteFileSelected
      {
         get
         {
            return this._channel.FromFile.SrcArchiveProcessedFiles.Equals(ActionAfterProcessType.Delete);
         }
         set
         {
            // Only an assignment of true that changes the selection does anything; assigning false
            // is ignored, so the choice changes only when the other option is set to true. Both
            // names are announced because both getters read the same field, e.g. going from Move
            // to Delete flips Move to false and Delete to true.
            if (((value && value != ProcessedFilesActionDeleteFileSelected)))
            {
               this._channel.FromFile.SrcArchiveProcessedFiles = ActionAfterProcessType.Delete;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_ACTION_MOVE_FILE_SELECTED);
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_ACTION_DELETE_FILE_SELECTED);
            }
         }
      }

      /// <summary>
      /// Mirror of ProcessedFilesActionDeleteFileSelected over the same SrcArchiveProcessedFiles
      /// field, selecting Move instead of Delete.
      /// </summary>
      public bool ProcessedFilesActionMoveFileSelected
      {
         get
         {
            return this._channel.FromFile.SrcArchiveProcessedFiles.Equals(ActionAfterProcessType.Move);
         }
         set
         {
            // As in the Delete setter, false is ignored and a real switch raises the notifications
            // for both options, because both getters derive from the one field just written.
            if (((value && value != ProcessedFilesActionMoveFileSelected)))
            {
               this._channel.FromFile.SrcArchiveProcessedFiles = ActionAfterProcessType.Move;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_ACTION_DELETE_FILE_SELECTED);
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_ACTION_MOVE_FILE_SELECTED);
            }
         }
      }

      /// <summary>
      /// Error directory stored in SrcErrorDirectory, with the same null-to-empty rule and change
      /// check as the other strings.
      /// </summary>
      public string ProcessedFilesErrorFilePath
      {
         get
         {
            return this._channel.FromFile.SrcErrorDirectory;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcErrorDirectory))
            {
               this._channel.FromFile.SrcErrorDirectory = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_ERROR_FILE_PATH);
            }
         }
      }

      /// <summary>
      /// Directory stored in SrcProcessedDirectory; it is kept whichever processed-file action is
      /// selected, and this setter does not check the action.
      /// </summary>
      public string ProcessedFilesFilePath
      {
         get
         {
            return this._channel.FromFile.SrcProcessedDirectory;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcProcessedDirectory))
            {
               this._channel.FromFile.SrcProcessedDirectory = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_PROCESSED_FILES_FILE_PATH);
            }
         }
      }

      /// <summary>
      /// Enum setting with no normalization; any value that differs from the stored one is written
      /// and announced.
      /// </summary>
      public FileFormatType InputFileType
      {
         get
         {
            return this._channel.FromFile.SrcFileFormat;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFileFormat))
            {
               this._channel.FromFile.SrcFileFormat = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_INPUT_FILE_TYPE);
            }
         }
      }

      /// <summary>
      /// Free-form header text stored as given apart from null becoming an empty string.
      /// </summary>
      public string CustomMessageHeader
      {
         get
         {
            return this._channel.FromFile.SrcCustomHeader;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcCustomHeader))
            {
               this._channel.FromFile.SrcCustomHeader = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_CUSTOM_MESSAGE_HEADER);
            }
         }
      }

      /// <summary>
      /// Kept as one unparsed string in SrcIgnoredSegments; splitting it into segment names does
      /// not happen in this model.
      /// </summary>
      public string IgnoredSegments
      {
         get
         {
            return this._channel.FromFile.SrcIgnoredSegments;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcIgnoredSegments))
            {
               this._channel.FromFile.SrcIgnoredSegments = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_IGNORED_SEGMENTS);
            }
         }
      }

      /// <summary>
      /// Exposes SrcSegmentDelimiter as is, with only the change check.
      /// </summary>
      public SegmentDelimiterType SegmentDelimiterType
      {
         get
         {
            return this._channel.FromFile.SrcSegmentDelimiter;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcSegmentDelimiter))
            {
               this._channel.FromFile.SrcSegmentDelimiter = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_SEGMENT_DELIMITER_TYPE);
            }
         }
      }

      /// <summary>
      /// Bool view of the SrcMessageDelimiter enum: true means NL. Any stored value other than NL
      /// reads as false, so setting false while it already reads false leaves that stored value
      /// untouched.
      /// </summary>
      public bool ReplaceMessageDelimiter
      {
         get
         {
            return this._channel.FromFile.SrcMessageDelimiter.Equals(MessageDelimiterType.NL);
         }
         set
         {
            if ((value != this.ReplaceMessageDelimiter))
            {
               // True writes NL and false writes None, so a change made through this property
               // always leaves one of those two values stored.
               this._channel.FromFile.SrcMessageDelimiter = ((!value) ? MessageDelimiterType.None : MessageDelimiterType.NL);
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_REPLACE_MESSAGE_DELIMITER);
            }
         }
      }

      /// <summary>
      /// Override announced with PROPERTY_FILE_ENCODING_TYPE, which this class does not declare and
      /// therefore inherits from ChannelFileModel, like the other PROPERTY_FTP_* names used below.
      /// </summary>
      public override FileEncodingType FileEncodingType
      {
         get
         {
            return this._channel.FromFile.SrcEncoding;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcEncoding))
            {
               this._channel.FromFile.SrcEncoding = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FILE_ENCODING_TYPE);
            }
         }
      }

      /// <summary>
      /// Stored as a string in SrcEndOfFile, so any length of text is accepted; only null is
      /// changed, into an empty string.
      /// </summary>
      public string EOFCharacter
      {
         get
         {
            return _channel.FromFile.SrcEndOfFile;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcEndOfFile))
            {
               this._channel.FromFile.SrcEndOfFile = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_EOF_CHARACTER);
            }
         }
      }

      /// <summary>
      /// Switch for reading the source over FTP; the FTP properties below keep their stored values
      /// whether this is on or off.
      /// </summary>
      public override bool UseFTP
      {
         get
         {
            return this._channel.FromFile.SrcUseFtp;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcUseFtp))
            {
               this._channel.FromFile.SrcUseFtp = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_USE_FTP);
            }
         }
      }

      /// <summary>
      /// Selected protocol; FTPPrivateKeyFile reads this on every get and set to decide which key
      /// field it uses.
      /// </summary>
      public override FTPProtocolType FTPProtocolType
      {
         get
         {
            return this._channel.FromFile.SrcFtpProtocol;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpProtocol))
            {
               this._channel.FromFile.SrcFtpProtocol = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PROTOCOL_TYPE);
            }
         }
      }

      /// <summary>
      /// Maps to the field SrcFtpSecureShellPasswordAuthentication, which holds an
      /// AuthenticationType value rather than a bool.
      /// </summary>
      public override AuthenticationType FTPAuthenticationType
      {
         get
         {
            return this._channel.FromFile.SrcFtpSecureShellPasswordAuthentication;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpSecureShellPasswordAuthentication))
            {
               this._channel.FromFile.SrcFtpSecureShellPasswordAuthentication = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_AUTHENTICATION_TYPE);
            }
         }
      }

      /// <summary>
      /// Host name or address, stored as text after null becomes empty; it is not validated here.
      /// </summary>
      public override string FTPServer
      {
         get
         {
            return this._channel.FromFile.SrcFtpServer;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpServer))
            {
               this._channel.FromFile.SrcFtpServer = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_SERVER);
            }
         }
      }

      /// <summary>
      /// Negative ports are raised to zero and there is no upper bound, so 70000 is stored as
      /// given.
      /// </summary>
      public override int FTPPort
      {
         get
         {
            return this._channel.FromFile.SrcFtpPort;
         }
         set
         {
            value = ((value >= 0) ? value : 0);
            if (value != this._channel.FromFile.SrcFtpPort)
            {
               this._channel.FromFile.SrcFtpPort = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PORT);
            }
         }
      }

      /// <summary>
      /// Stored after null becomes empty, like the other FTP strings.
      /// </summary>
      public override string FTPUsername
      {
         get
         {
            return this._channel.FromFile.SrcFtpUsername;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpUsername))
            {
               this._channel.FromFile.SrcFtpUsername = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_USERNAME);
            }
         }
      }

      /// <summary>
      /// Kept in SrcFtpPassword as entered, with the same null-to-empty rule and change check.
      /// </summary>
      public override string FTPPassword
      {
         get
         {
            return this._channel.FromFile.SrcFtpPassword;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpPassword))
            {
               this._channel.FromFile.SrcFtpPassword = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PASSWORD);
            }
         }
      }

      /// <summary>
      /// Flag stored in SrcFtpSecureShellVerifyHostFingerprint; it is kept separately from the
      /// fingerprint text in FTPHostFingerprint.
      /// </summary>
      public override bool FTPVerifyHostFingerprint
      {
         get
         {
            return this._channel.FromFile.SrcFtpSecureShellVerifyHostFingerprint;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpSecureShellVerifyHostFingerprint))
            {
               this._channel.FromFile.SrcFtpSecureShellVerifyHostFingerprint = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_VERIFY_HOST_FINGERPRINT);
            }
         }
      }

      /// <summary>
      /// Fingerprint text kept even when verification is off, since the two settings are stored in
      /// separate fields.
      /// </summary>
      public override string FTPHostFingerprint
      {
         get
         {
            return this._channel.FromFile.SrcFtpSecureShellHostFingerprint;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpSecureShellHostFingerprint))
            {
               this._channel.FromFile.SrcFtpSecureShellHostFingerprint = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_HOST_FINGERPRINT);
            }
         }
      }

      /// <summary>
      /// Remote path on the server, stored as text after null becomes empty.
      /// </summary>
      public override string FTPPath
      {
         get
         {
            return this._channel.FromFile.SrcFtpPath;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpPath))
            {
               this._channel.FromFile.SrcFtpPath = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PATH);
            }
         }
      }

      /// <summary>
      /// Backed by SrcFtpSslCertificateKeyFile, one of the SSL fields, while FTPPublicKeyFile below
      /// uses a secure-shell field.
      /// </summary>
      public override string FTPCertificateFile
      {
         get
         {
            return this._channel.FromFile.SrcFtpSslCertificateKeyFile;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpSslCertificateKeyFile))
            {
               this._channel.FromFile.SrcFtpSslCertificateKeyFile = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_CERTIFICATE_FILE);
            }
         }
      }

      /// <summary>
      /// One property over two fields: under FTPS it uses SrcFtpSslPrivateKeyFile, under SFTP
      /// SrcFtpSecureShellPrivateKeyFile, and under any other protocol the getter returns an empty
      /// string. Switching protocols therefore changes what this property reads without either
      /// stored path being altered.
      /// </summary>
      public override string FTPPrivateKeyFile
      {
         get
         {
            string result = string.Empty;
            if (this.FTPProtocolType.Equals(FTPProtocolType.FTPS))
            {
               result = this._channel.FromFile.SrcFtpSslPrivateKeyFile;
            }
            else if (this.FTPProtocolType.Equals(FTPProtocolType.SFTP))
            {
               result = this._channel.FromFile.SrcFtpSecureShellPrivateKeyFile;
            }
            return result;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            // The comparison is against the protocol-routed getter, so under SFTP assigning the
            // path already held in the secure-shell field is a no-op even if the SSL field holds
            // something else.
            if (!(value == this.FTPPrivateKeyFile))
            {
               // Writes only the field for the current protocol; the field for the other protocol
               // keeps its value for when the protocol is switched back.
               if (this.FTPProtocolType.Equals(FTPProtocolType.FTPS))
               {
                  this._channel.FromFile.SrcFtpSslPrivateKeyFile = value;
               }
               else if (this.FTPProtocolType.Equals(FTPProtocolType.SFTP))
               {
                  this._channel.FromFile.SrcFtpSecureShellPrivateKeyFile = value;
               }
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PRIVATE_KEY_FILE);
            }
         }
      }

      /// <summary>
      /// Always backed by the secure-shell public key field; unlike FTPPrivateKeyFile, it does not
      /// check the protocol.
      /// </summary>
      public override string FTPPublicKeyFile
      {
         get
         {
            return this._channel.FromFile.SrcFtpSecureShellPublicKeyFile;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpSecureShellPublicKeyFile))
            {
               this._channel.FromFile.SrcFtpSecureShellPublicKeyFile = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_PUBLIC_KEY_FILE);
            }
         }
      }

      /// <summary>
      /// SSL flag stored in SrcFtpSslVerifyPeer; it is used together with
      /// FTPCertificateAuthorityFile.
      /// </summary>
      public override bool FTPVerifyPeer
      {
         get
         {
            return this._channel.FromFile.SrcFtpSslVerifyPeer;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpSslVerifyPeer))
            {
               this._channel.FromFile.SrcFtpSslVerifyPeer = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_VERIFY_PEER);
            }
         }
      }

      /// <summary>
      /// Authority file path stored after null becomes empty.
      /// </summary>
      public override string FTPCertificateAuthorityFile
      {
         get
         {
            return this._channel.FromFile.SrcFtpSslCertificateAuthorityFile;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpSslCertificateAuthorityFile))
            {
               this._channel.FromFile.SrcFtpSslCertificateAuthorityFile = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_CERTIFICATE_AUTHORITY_FILE);
            }
         }
      }

      /// <summary>
      /// Enum choice kept apart from the FTPMaxReconnects count, so changing one never changes the
      /// other.
      /// </summary>
      public override MaxReconnectsType FTPMaxReconnectsType
      {
         get
         {
            return this._channel.FromFile.SrcFtpMaxReconnectsChoiceBox;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpMaxReconnectsChoiceBox))
            {
               this._channel.FromFile.SrcFtpMaxReconnectsChoiceBox = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_MAX_RECONNECTS_TYPE);
            }
         }
      }

      /// <summary>
      /// Negative counts are raised to zero, e.g. -1 is stored as 0.
      /// </summary>
      public override int FTPMaxReconnects
      {
         get
         {
            return this._channel.FromFile.SrcFtpMaxReconnects;
         }
         set
         {
            value = ((value >= 0) ? value : 0);
            if (value != this._channel.FromFile.SrcFtpMaxReconnects)
            {
               this._channel.FromFile.SrcFtpMaxReconnects = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_MAX_RECONNECTS);
            }
         }
      }

      /// <summary>
      /// Unlike the other integer setters, this one has no zero floor, so any int, including a
      /// negative, is stored if it differs.
      /// </summary>
      public override int FTPReconnectInterval
      {
         get
         {
            return this._channel.FromFile.SrcFtpReconnectInterval;
         }
         set
         {
            if ((value != this._channel.FromFile.SrcFtpReconnectInterval))
            {
               this._channel.FromFile.SrcFtpReconnectInterval = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_RECONNECT_INTERVAL);
            }
         }
      }

      /// <summary>
      /// Same two-bool pattern as the processed-file actions, here over SrcFtpDeleteAfterDownload
      /// with ActionAfterDownloadType values.
      /// </summary>
      public bool FTPDownloadedFilesActionDeleteFileSelected
      {
         get
         {
            return this._channel.FromFile.SrcFtpDeleteAfterDownload.Equals(ActionAfterDownloadType.Delete);
         }
         set
         {
            // False is ignored; choosing Delete while Move is stored writes Delete and announces
            // Move and then Delete so both bound controls refresh.
            if (((value && value != FTPDownloadedFilesActionDeleteFileSelected)))
            {
               this._channel.FromFile.SrcFtpDeleteAfterDownload = ActionAfterDownloadType.Delete;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_DOWNLOADED_FILES_ACTION_MOVE_FILE_SELECTED);
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_DOWNLOADED_FILES_ACTION_DELETE_FILE_SELECTED);
            }
         }
      }

      /// <summary>
      /// Counterpart over the same SrcFtpDeleteAfterDownload field, true only when it holds Move.
      /// </summary>
      public bool FTPDownloadedFilesActionMoveFileSelected
      {
         get
         {
            return this._channel.FromFile.SrcFtpDeleteAfterDownload.Equals(ActionAfterDownloadType.Move);
         }
         set
         {
            // Announces Delete before Move, mirroring the order in the Delete setter, after
            // writing Move into the shared field.
            if (((value && value != FTPDownloadedFilesActionMoveFileSelected)))
            {
               this._channel.FromFile.SrcFtpDeleteAfterDownload = ActionAfterDownloadType.Move;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_DOWNLOADED_FILES_ACTION_DELETE_FILE_SELECTED);
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_DOWNLOADED_FILES_ACTION_MOVE_FILE_SELECTED);
            }
         }
      }

      /// <summary>
      /// Remote directory stored in SrcFtpRemoteDownloadedDir; it is kept regardless of which
      /// after-download action is selected.
      /// </summary>
      public string FTPDownloadedFilePath
      {
         get
         {
            return this._channel.FromFile.SrcFtpRemoteDownloadedDir;
         }
         set
         {
            value = ((value == null) ? string.Empty : value);
            if (!(value == this._channel.FromFile.SrcFtpRemoteDownloadedDir))
            {
               this._channel.FromFile.SrcFtpRemoteDownloadedDir = value;
               base.OnPropertyChanged(ChannelFileSourceModel.PROPERTY_FTP_DOWNLOADED_FILE_PATH);
            }
         }
      }

      /// <summary>
      /// Returns the shared static PROPERTIES set instead of building a new one per call.
      /// </summary>
      public override HashSet<ChannelPropertyType> Properties
      {
         get
         {
            return ChannelFileSourceModel.PROPERTIES;
         }
      }

      /// <summary>
      /// Starts from a new ChannelSource, so every field begins with whatever defaults that type
      /// gives it.
      /// </summary>
      public ChannelFileSourceModel()
      {
         this._channel = new ChannelSource();
      }

      public ChannelFileSourceModel(ChannelSource channel)
      {
         // A null argument falls back to a new ChannelSource, so callers may pass null without
         // making _channel null.
         this._channel = ((channel != null) ? channel : new ChannelSource());
      }

      /// <summary>
      /// Returns the wrapped ChannelSource itself, the object every setter in this class writes
      /// into, so it holds all edits made through the model.
      /// </summary>
      public override object GetObjectFromModel()
      {
         return this._channel;
      }
   }
}
