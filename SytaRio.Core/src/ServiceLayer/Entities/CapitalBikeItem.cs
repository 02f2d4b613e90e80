/*
 * A bike-share dock as a service item, showing its address as the title and its bike and
 * empty-dock counts as the subtitle.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class CapitalBikeItem : ServiceItem
    {
        public CapitalBikeItem()
        {
        }

        public int NumberOfBikes { get; set; }

        public int NumberOfEmptyDocks { get; set; }

        public override string Title
        {
            get { return Address; }
        }

        public override string SubTitle
        {
            // For 4 bikes and 7 empty docks this reads "Bikes Available: 4. Empty Slots: 7".
            get { return string.Format("Bikes Available: {0}. Empty Slots: {1}", NumberOfBikes, NumberOfEmptyDocks); }
        }
    }
}
