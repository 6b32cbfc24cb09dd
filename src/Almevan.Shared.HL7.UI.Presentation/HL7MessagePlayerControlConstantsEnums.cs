/*
 * Modes and states for the HL7 message player control; some state members combine other members'
 * bit values.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum HL7MessagePlayerType
    {
        MessagePlayer,
        Playing,
        Recording
    }

    public enum HL7MessagePlayerButtonMode
    {
        Waiting,
        Activated,
        PointerActivated,
        Disabled
    }

    /// <summary>
    /// PlaylistOption equals 3 (1 | 2) and OptionPlay equals 6 (2 | 4), so Stop, Playlist, Option
    /// and Play can be tested as separate bits.
    /// </summary>
    public enum HL7MessagePlayerPlayingState
    {
        Stop = 0,
        Playlist = 1,
        Option = 2,
        PlaylistOption = Playlist | Option,
        Play = 4,
        OptionPlay = Option | Play,
    }

    public enum HL7MessagePlayerRecordingState
    {
        Stop = 0,
        Config = 2,
        Record = 4,
        /// <summary>
        /// ConfigRecord equals 6 (2 | 4), the same number as OptionPlay in the playing-state enum.
        /// </summary>
        ConfigRecord = Config | Record,
    }

    public enum HL7MessagePlayerOptionType
    {
        Play,
        Record
    }
}
