// Stand-in for the two base classes of Microsoft.VisualBasic.Forms (Windows only) that the
// My classes derive from: ConsoleApplicationBase and Computer, each with its constructor.

namespace Microsoft.VisualBasic.ApplicationServices
{
    public class ConsoleApplicationBase
    {
        public ConsoleApplicationBase()
        {
        }
    }
}
namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
        public Computer()
        {
        }
    }
}
