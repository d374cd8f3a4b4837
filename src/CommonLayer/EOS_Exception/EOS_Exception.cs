using System;
using CommonLayer.Enums;

namespace CommonLayer.EOS_Exception
{
    /// <summary>
    /// The application's own error, with the condition under which it was raised.
    /// </summary>
    public class EOS_Exception : Exception
    {
        public CL_Enums.OperatorCondition OprCondition { get; }

        public EOS_Exception(string message) : base(message)
        {
        }

        public EOS_Exception(string message, CL_Enums.OperatorCondition oprCondition) : base(message)
        {
            OprCondition = oprCondition;
        }
    }
}
