/*
 * Describes one series preview shown for an order, holding its description, modality, image count
 * and thumbnail bytes, and raises PropertyChanged whenever a setter stores a new value. Setters
 * return early when the incoming value equals the stored one; strings compare ordinally, the count
 * by value and the image array by reference.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class OrderThumbnail : INotifyPropertyChanged
    {
        /// <summary>Description of the series</summary>
        private string seriesDescription;
        /// <summary>Type of image used to make this series</summary>
        private string modality;
        /// <summary>Number of images within the series</summary>
        private int imageCount;
        /// <summary>Thumbnail of the series</summary>
        private byte[] image;

        //seriesDescription
        [JsonProperty("seriesDescription")]
        public string SeriesDescription
        {
            // Bound to the lower-case JSON key seriesDescription.
            get => seriesDescription;
            set
            {
                if (string.Equals(seriesDescription, value, StringComparison.Ordinal)) return;

                seriesDescription = value;
                OnPropertyChanged(nameof(SeriesDescription));
            }
        }

        //Modality
        public string Modality
        {
            // No attribute, so Modality and ImageCount travel under their member names.
            get => modality;
            set
            {
                if (string.Equals(modality, value, StringComparison.Ordinal)) return;

                modality = value;
                OnPropertyChanged(nameof(Modality));
            }
        }

        //ImageCount
        public int ImageCount
        {
            get => imageCount;
            set
            {
                // Setting the same count, for example 12 over 12, returns before notifying.
                if (imageCount == value) return;

                imageCount = value;
                OnPropertyChanged(nameof(ImageCount));
            }
        }

        //ThumbnailImage
        [JsonProperty("ThumbnailImage")]
        public byte[] Image
        {
            // Mapped from the JSON key ThumbnailImage; Newtonsoft reads and writes a byte array as
            // a base64 string.
            get => image;
            set
            {
                // Equals on arrays compares references, so a new array with identical bytes still
                // counts as a change and raises Image, while altering bytes inside the current
                // array raises nothing.
                if (Equals(image, value)) return;

                image = value;
                OnPropertyChanged(nameof(Image));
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
