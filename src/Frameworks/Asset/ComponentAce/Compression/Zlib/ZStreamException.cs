/*
 * ZStreamException subclasses IOException, so IOException handlers also catch it; it takes no
 * argument or a message.
 */
using System;

namespace ComponentAce.Compression.Libs.zlib
{

    public class ZStreamException : System.IO.IOException
    {
        public ZStreamException()
            : base()
        {
        }
        public ZStreamException(System.String s)
            : base(s)
        {
        }
    }
}
