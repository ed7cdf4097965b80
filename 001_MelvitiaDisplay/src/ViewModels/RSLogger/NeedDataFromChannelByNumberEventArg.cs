/*
 * Carries the channel number whose decoded data a channel view model is asking for.
 */
using System;

namespace Melvitia.Display.ViewModels.RSLogger
{
    public class NeedDataFromChannelByNumberEventArg : EventArgs
    {
        public int Number { get; private set; }

        public NeedDataFromChannelByNumberEventArg(int aNumber)
            : base()
        {
            Number = aNumber;
        }
    }
}
