using System;
using System.Collections;

namespace BraleTra
{
    /// <summary>
    /// A panel of an Outlookbar: its button caption and picture, the script run when it opens,
    /// and its items.
    /// </summary>
    public class OutlookPanel
    {
        private string fCaption = "";
        private string fImageURL = null;
        private string fScript = "";
        private ArrayList fItems = new ArrayList();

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

        [System.ComponentModel.Editor(typeof(OutlookItemCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ArrayList Items
        {
            get { return fItems; }
        }
    }
}
