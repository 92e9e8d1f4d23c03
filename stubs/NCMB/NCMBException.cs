// Stand-in for NIFCLOUD mobile backend's NCMBException (NCMB): the error a fetch calls back with.
using System;

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(string MESSAGE) : base(MESSAGE)
        {
        }
    }
}
