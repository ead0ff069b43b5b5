/*
 * Button that exposes separate pressed and released events. C# events can only be raised inside
 * their declaring class, so OnButtonPressed and OnButtonReleased let outside code trigger them.
 */
using System;
using Xamarin.Forms;

namespace PoultryButlerApp.Views.CustomRenderer
{
    public class CustomButton : Button
    {
        public event EventHandler OnPressed;
        public event EventHandler OnReleased;

        public void OnButtonPressed()
        {
            // With no subscribers, the null-conditional call does nothing.
            OnPressed?.Invoke(this, EventArgs.Empty);
        }

        public void OnButtonReleased()
        {
            OnReleased?.Invoke(this, EventArgs.Empty);
        }
    }
}
