/*
 * Holds one content item with video and page counters, and derives a page count from the video
 * total at six per page.
 */
namespace WelriRex
{
    public class CurrentGiantGreenInfo
    {
        public ContentItemVO data; 
        public int TotalVideoCount = 0; 
        public int ItemCount;
        public int CurrentPageNum = 0;

        public CurrentGiantGreenInfo() { }
        public CurrentGiantGreenInfo(ContentItemVO data)
        {
            this.data = data;
        }

        /// <summary>
        /// Read-only view of the same data field.
        /// </summary>
        public ContentItemVO categoryInfo
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// 分页总数
        /// </summary>
        public int TotalPageCount
        {
            get
            {
                // Rounds up: 13 videos give (13 + 5) / 6 = 3 pages, and 0 give 0.
                return (this.TotalVideoCount + 6 - 1) / 6;
            }
        }
    }
}
