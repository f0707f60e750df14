// Plain stand-in for the VoiceMomo library's transcription driver (outside code, not in the repository):
// the memo is handed the shared instance; this replacement transcribes nothing.
namespace VoiceMomo.Common
{
    public class TranscribeDriver
    {
        public static TranscribeDriver Instance { get; } = new TranscribeDriver();
    }
}
