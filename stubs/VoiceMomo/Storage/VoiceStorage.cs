// Small working replacement for the VoiceMomo library (outside code, not in the repository): the folder
// the clips are kept in.
namespace VoiceMomo.Storage
{
    public interface IVoiceStorage
    {
        string Path { get; set; }
    }

    public class VoiceStorage : IVoiceStorage
    {
        public VoiceStorage(string root)
        {
            Path = root;
        }

        public string Path { get; set; }
    }
}
