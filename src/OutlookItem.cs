using System;

namespace BraleTra
{
    /// <summary>
    /// An item of an OutlookPanel: caption, picture, the script or link run on a click, and hint.
    /// </summary>
    public class OutlookItem
    {
        private string fCaption = "";
        private string fImageURL = null;
        private string fScript = "";
        private string fLink = "";
        private string fHint = "";

        public string Caption
        {
            get { return fCaption; }
            set { fCaption = value; }
        }

        public string ImageURL
        {
            get { return fImageURL; }
            set { fImageURL = value; }
        }

        public string Script
        {
            get { return fScript; }
            set { fScript = value; }
        }

        public string Link
        {
            get { return fLink; }
            set { fLink = value; }
        }

        public string Hint
        {
            get { return fHint; }
            set { fHint = value; }
        }
    }
}
