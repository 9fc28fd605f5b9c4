using System;

namespace Common.BaseSupervisor
{
    /// <summary>
    /// ShowStack tells the handler whether to show the stack trace along with the message.
    /// </summary>
    public class IxmelixApplicationException : Exception
    {
        public bool ShowStack;

        public IxmelixApplicationException(string Message, bool ShowStack) : base(Message)
        {
            this.ShowStack = ShowStack;
        }
    }

    /// <summary>
    /// Derives from Exception, not from IxmelixApplicationException, so a catch for one never
    /// catches the other.
    /// </summary>
    public class IxmelixApplicationLogOutException : Exception
    {
        public bool ShowStack;

        public IxmelixApplicationLogOutException(string Message, bool ShowStack) : base(Message)
        {
            this.ShowStack = ShowStack;
        }
    }
}
