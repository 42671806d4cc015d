// Stand-in for the Windows Scripting Runtime (COM): Scripting.FileSystemObject and its
// TextStream with the members Module1 calls, and for COM activation, Interaction.CreateObject.
using System;
using System.IO;

namespace Scripting
{
    public class FileSystemObject
    {
        public TextStream OpenTextFile(string FileName, int IOMode)
        {
            // Modes other than 1 overwrite the file, so mode 8 won't append as the real object
            // does.
            return IOMode == 1 ? new TextStream(new StreamReader(FileName)) : new TextStream(new StreamWriter(FileName, false));
        }
    }

    public class TextStream
    {
        private StreamReader reader;
        private StreamWriter writer;

        public TextStream(StreamReader reader)
        {
            this.reader = reader;
        }

        public TextStream(StreamWriter writer)
        {
            this.writer = writer;
        }

        public int Line { get; private set; } = 1;

        public bool AtEndOfStream
        {
            get
            {
                return reader.Peek() < 0;
            }
        }

        public string ReadLine()
        {
            Line++;
            return reader.ReadLine();
        }

        public void Write(string Text)
        {
            writer.Write(Text);
        }

        public void Close()
        {
            reader?.Close();
            writer?.Close();
        }
    }
}
namespace ConsoleApplication1
{
    static class Interaction
    {
        public static object CreateObject(string ProgId, string ServerName)
        {
            // ProgId is looked up as a .NET type here, not as a registered COM class.
            return Activator.CreateInstance(Type.GetType(ProgId));
        }
    }
}
