/*
 * Plain id-and-text pair with no JSON renaming and no change notification.
 */
namespace Drasatix.Mobil.Common.Models
{
    public class Setting
    {
        public int ID { get; set; }
        public string Text { get; set; }
    }
}
