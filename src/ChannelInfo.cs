/*
 * Holds one channel row for a data-bound view: plain channel fields, a selection flag and a
 * per-instance list of modulation names. Of these, only the IsItemSelected and ModulationList
 * setters raise PropertyChanged, through OnPropertyChanged. Changes to the other properties reach
 * listeners only if something else raises the event. Modulation is a bare name holder used as the
 * list items.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SolnoLin
{
    public class ChannelInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Public field that backs ModulationList; assigning it directly skips the PropertyChanged
        /// notification that the property setter raises.
        /// </summary>
        public ObservableCollection<Modulation> _ModulationList = new ObservableCollection<Modulation>();
        private bool _isItemSelected;
        public event PropertyChangedEventHandler PropertyChanged;
        public ChannelInfo()
        {
            // Every instance starts with the same three modulation choices.
            _ModulationList.Add(new Modulation { Name = "64QAM" });
            _ModulationList.Add(new Modulation { Name = "256QAM" });
            _ModulationList.Add(new Modulation { Name = "8VSB" });
        }

        // This method is called by the Set accessor of each notifying property.
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        public bool IsItemSelected
        {
            get
            {
                return _isItemSelected;
            }
            set
            {
                _isItemSelected = value;
                // Raised on every set, even when the new value equals the old one.
                OnPropertyChanged (new PropertyChangedEventArgs ("IsItemSelected"));
            }
        }

        /// <summary>
        /// RoomType and the auto-properties below raise no PropertyChanged, so a bound view does
        /// not see later changes to them unless the whole object is rebound.
        /// </summary>
        public int RoomType
        {
            get ;
            set ;
        }
        public int number
        {
            get ;
            set ;
        }
        public string channelName
        {
            get ;
            set ;
        }
        public int programNumber
        {
            get ;
            set ;
        }
        public int ptcNumber
        {
            get ;
            set ;
        }
        public int majorNumber
        {
            get ;
            set ;
        }
        public int minorNumber
        {
            get ;
            set ;
        }
        public int antennaType
        {
            get ;
            set ;
        }
        public string frequency
        {
            get ;
            set ;
        }
        public string programType
        {
            get ;
            set ;
        }
        public string modulation
        {
            get ;
            set ;
        }
        public int channel_id_Map
        {
            get ;
            set ;
        }
        public string alias
        {
            get ;
            set ;
        }
        public string source
        {
            get ;
            set ;
        }

        public ObservableCollection<Modulation> ModulationList
        {
            get
            {
                return _ModulationList;
            }
            set
            {
                _ModulationList = value;
                // Only replacing the whole list is announced here; adding to or removing from the
                // existing list is reported by the ObservableCollection's own change events.
                OnPropertyChanged(new PropertyChangedEventArgs("ModulationList"));
            }
        }
    }

    /// <summary>
    /// Plain name holder with no change notification, so editing Name after binding is not
    /// announced to a view.
    /// </summary>
    public class Modulation
    {
        public string Name
        {
            get;
            set;
        }

        public Modulation()
        {
        }
    }
}
