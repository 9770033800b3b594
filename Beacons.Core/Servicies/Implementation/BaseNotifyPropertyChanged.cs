/*
 * Shared change notification: FirePropertyChanged raises PropertyChanged synchronously on the
 * calling thread and does nothing when no one listens.
 */
using System.ComponentModel;

namespace Beacons.Core.Servicies.Implementation
{
    public abstract class BaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
