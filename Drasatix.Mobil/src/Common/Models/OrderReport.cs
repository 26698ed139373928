/*
 * Holds the approved report of an order, namely its text, the format of that text and the date the
 * report was received, and raises PropertyChanged on each real change. Setters skip equal values,
 * with strings compared ordinally and the date through Nullable.Equals.
 */
using System;
using System.ComponentModel;

namespace Drasatix.Mobil.Common.Models
{
    /// <summary>
    /// None of its properties has a JsonProperty, so Newtonsoft maps them by member name; Order
    /// compares its Report by reference, so edits here notify only this object's subscribers.
    /// </summary>
    public class OrderReport : INotifyPropertyChanged
    {
        private string approvedText;
        private string approvedTextFormat;
        private DateTime? reportReceivedDate;

        public string ApprovedText
        {
            get => approvedText;
            set
            {
                if (string.Equals(approvedText, value, StringComparison.Ordinal)) return;

                approvedText = value;
                OnPropertyChanged(nameof(ApprovedText));
            }
        }

        public string ApprovedTextFormat
        {
            get => approvedTextFormat;
            set
            {
                if (string.Equals(approvedTextFormat, value, StringComparison.Ordinal)) return;

                approvedTextFormat = value;
                OnPropertyChanged(nameof(ApprovedTextFormat));
            }
        }

        public DateTime? ReportReceivedDate
        {
            get => reportReceivedDate;
            set
            {
                if (Nullable.Equals(reportReceivedDate, value)) return;

                reportReceivedDate = value;
                OnPropertyChanged(nameof(ReportReceivedDate));
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
