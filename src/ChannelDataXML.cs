/*
 * Declares an empty internal class whose constructor does nothing.
 */
using System.IO.Compression;
using System.Timers;

namespace SolnoLin
{
    internal class ChannelDataXML
    {
        public ChannelDataXML()
        {
            
        }
    }
}
