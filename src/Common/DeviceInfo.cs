/*
 * Record for one known device: its name, its address and whether it is paired. Only IsVisible
 * raises PropertyChanged, and only when its value actually changes. Name, Address and IsPaired are
 * plain properties that notify nothing. Equality depends on Address alone, ignoring letter case,
 * and the loader relies on it to drop duplicate devices.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.ComponentModel;


namespace Common
{
    public class DeviceInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so the check avoids calling a missing
            // handler.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Name
        {
            get;
            set;
        }


        string _Text = string.Empty;
      

        public string Address
        {
            get;
            set;
        }

        public bool IsPaired { get; set; }


        bool _IsVisible;
        public bool IsVisible
        {

            get
            {
                return _IsVisible;
            }
            set
            {
                // Raising the event only on a real change avoids needless updates in bound views.
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    OnPropertyChanged("IsVisible");
                }
                
            }
        }

        public override bool Equals(object obj)
        {
            
            DeviceInfo device = obj as DeviceInfo;
            if(device==null)
            {
                return false;
            }

           // Names and pairing state are ignored: aa:bb equals AA:BB, and two devices with null
           // addresses also compare equal.
           return string.Equals(this.Address,device.Address,StringComparison.OrdinalIgnoreCase);
            
           
        }
    }
}
