/*
 * Event data holding one flag, UserClicked, which starts as false.
 */
using System;

namespace caldeLor.Controls
{
    public class CheckEventArgs : EventArgs
    {
        public bool UserClicked;

        public CheckEventArgs()
        {
            UserClicked = false;
        }
    }
}
