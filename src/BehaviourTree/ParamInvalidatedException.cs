/*
 * An Exception that only passes its message on to the base class.
 */
using System;

namespace BehaviourTree
{
    /// <summary>
    /// 参数无效异常
    /// </summary>
    public class ParamInvalidatedException : Exception
    {
        public ParamInvalidatedException(string msg) : base(msg) { }
    }
}
