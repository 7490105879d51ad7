/*
 * Transforms a byte buffer; the flag picks encrypting versus decrypting.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
