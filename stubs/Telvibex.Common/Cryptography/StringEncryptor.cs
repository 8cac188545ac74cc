// Stand-in for the maker's Telvibex.Common.Cryptography.StringEncryptor: the one instance keeps the
// key it is initialized with.
namespace Telvibex.Common.Cryptography
{
    public partial class StringEncryptor
    {
        public static StringEncryptor Instance { get; } = new StringEncryptor();

        public byte[] Key { get; private set; }

        public void Init(byte[] key)
        {
            Key = key;
        }
    }
}
