/*
 * Small coder interfaces for reporting progress as input and output sizes, setting coder
 * properties, writing those properties to a stream, and reading decoder properties from a byte
 * array.
 */
namespace SevenZip
{
    using System.IO;
    using SevenZip.CommandLineParser;

    public interface ICodeProgress { void SetProgress(long inSize, long outSize); }

    public interface ISetCoderProperties
    {
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    };

    public interface IWriteCoderProperties
    {
        void WriteCoderProperties(Stream outStream);
    }

    public interface ISetDecoderProperties
    {
        void SetDecoderProperties(byte[] properties);
    }
}
