using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace WebCamSaver {
    [Serializable()]
    public class WebCam {
        /// <summary>
        /// Serialized cameras keep these numeric values, so they must not be renumbered.
        /// </summary>
        public enum WebCamType { WebCamTypeVB = 0, WebCamTypeStatic = 1, WebCamTypeInvalid = 9999 };
        private string description;
        private string url;
        private WebCam.WebCamType type;
        private float tzOffset;
        private int updateSecs;
        private string imageUrl;
        private System.DateTime added;
        private bool enabled;
        private int directoryId;
        private string country;

        //
        // Get the URL for the details page for the webcam
        //
        public string GetMoreInfoUrl() {
            // DirectoryId >= 0 means a directory entry. Otherwise the page URL is used, and the
            // image URL only when the page URL is null or empty.
            string url = null;
            if (this.DirectoryId >= 0) {
                // Invariant culture keeps the id free of group separators, so 12345 never becomes
                // "12,345".
                url = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"http://cams.example/products/webcamsaver/Cam.aspx?id={0}", this.DirectoryId);
            }
            else if (!string.IsNullOrEmpty(this.Url)) {
                url = this.Url;
            }
            else {
                url = this.ImageUrl;
            }
            return url;
        }

        //
        // Check the url, determine the proper URL to the image, test connectivity
        //
        public static string GetImageUrl(string webCamUrl, string webCamImageUrl, WebCamSaver.WebCam.WebCamType type, bool testImageConnection) {
            // VB type uses a given image URL as is; otherwise it fetches the page and parses it.
            // Static type treats the page URL as the image. Other types, including
            // WebCamTypeInvalid, throw. Network errors from GetResponse reach the caller.
            string imageUrl = null;
            switch (type) {
                case WebCam.WebCamType.WebCamTypeVB: {
                        // Grab the source for the page
                        if (string.IsNullOrEmpty(webCamImageUrl)) {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(webCamUrl);
                            // HttpWebRequest.Timeout is in milliseconds.
                            request.Timeout = NewUserSettings.Settings.WebTimeout;
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            string html = string.Empty;
                            using (Stream stream = response.GetResponseStream()) {
                                using (StreamReader reader = new StreamReader(stream)) {
                                    html = reader.ReadToEnd();
                                }
                            }
                            response.Close();

                            int p1 = -1;
                            int p2 = -1;
                            int p3 = -1;

                            // Prepare to parse
                            bool isOk = true;

                            // Parse - assume lower case
                            string lcHtml = html.ToLower();

                            // Find the live applet
                            int i = lcHtml.IndexOf("liveapplet.class");
                            if (-1 == i) {
                                isOk = false;
                            }

                            // Find the Url param
                            if (isOk) {
                                // Each search starts at the previous match: the first "url" after
                                // the applet name, then the first "http" after that.
                                p1 = lcHtml.IndexOf("url", i);
                                if (-1 == p1) {
                                    isOk = false;
                                }
                            }

                            // Find the beginning of the http url
                            if (isOk) {
                                p2 = lcHtml.IndexOf("http", p1);
                                if (-1 == p2) {
                                    isOk = false;
                                }
                            }

                            // Find the end of the http url
                            if (isOk) {
                                char[] senders = { '\"', '>', ' ', '\t', '\r', '\n' };
                                // "http" holds none of these characters, so p3 > p2 and the URL is
                                // at least four characters long, which keeps the last-character
                                // check below in range.
                                p3 = lcHtml.IndexOfAny(senders, p2);
                                if (-1 == p3) {
                                    isOk = false;
                                }
                            }

                            // Build the url
                            if (isOk) {
                                // Cut from the lower-cased copy, so the result is all lower case,
                                // including any path or query.
                                string url = lcHtml.Substring(p2, p3 - p2);
                                if ('/' == url[url.Length - 1]) {
                                    imageUrl = url + @"-wvhttp-01-/GetOneShot";
                                }
                                else {
                                    imageUrl = url + @"/-wvhttp-01-/GetOneShot";
                                }
                            }
                            else {
                                // Reached when any of the markers above is missing.
                                throw new InvalidOperationException(@"Did not find VBCam on page");
                            }
                        }
                        else {
                            imageUrl = webCamImageUrl;
                        }
                    }
                    break;
                case WebCam.WebCamType.WebCamTypeStatic: {
                        imageUrl = webCamUrl;
                    }
                    break;
                default: {
                        throw new InvalidOperationException(@"Unsupported webcam type");
                    }
            }

            // Test Connectivity
            if (testImageConnection) {
                // Only checks that the image URL answers; the body is never read. GetResponse
                // throws WebException on an error status or a timeout.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(imageUrl);
                request.Timeout = NewUserSettings.Settings.WebTimeout;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                response.Close();
            }

            return imageUrl;
        }

        /// <summary>
        /// 99 is the "Unknown" time zone entry. -1 means no directory id, so GetMoreInfoUrl falls
        /// back to the URLs. The refresh interval is 120 seconds.
        /// </summary>
        public WebCam() : this("", "", WebCam.WebCamType.WebCamTypeVB, 99, 120, "", DateTime.Now, true, -1, "") { }

        public WebCam(string description, string url, WebCam.WebCamType type, float tzOffset, int updateSecs,
            string imageUrl, DateTime added, bool enabled, int directoryId, string country) {
            this.Description = description;
            this.Url = url;
            this.Type = type;
            this.TzOffset = tzOffset;
            this.UpdateSecs = updateSecs;
            this.ImageUrl = imageUrl;
            this.Added = added;
            this.Enabled = enabled;
            this.DirectoryId = directoryId;
            this.Country = country;
        }
        public string Description {
            get {
                return this.description;
            }
            set {
                this.description = value;
            }
        }
        public string Url {
            get {
                return this.url;
            }
            set {
                this.url = value;
            }
        }
        public WebCam.WebCamType Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
        public string ImageUrl {
            get {
                return this.imageUrl;
            }
            set {
                this.imageUrl = value;
            }
        }
        public DateTime Added {
            get {
                return this.added;
            }
            set {
                this.added = value;
            }
        }
        public bool Enabled {
            get {
                return this.enabled;
            }
            set {
                this.enabled = value;
            }
        }
        public int UpdateSecs {
            get {
                return this.updateSecs;
            }
            set {
                this.updateSecs = value;
            }
        }
        public float TzOffset {
            get {
                return this.tzOffset;
            }
            set {
                this.tzOffset = value;
            }
        }
        public string Country {
            get {
                return this.country;
            }
            set {
                this.country = value;
            }
        }
        public int DirectoryId {
            get {
                return this.directoryId;
            }
            set {
                this.directoryId = value;
            }
        }
    }

    public class WebCamUrlComparer : System.Collections.IComparer {
        public WebCamUrlComparer() {
        }
        /// <summary>
        /// The casts throw InvalidCastException for items that are not WebCam. Urls are compared
        /// case-insensitively under current-culture rules.
        /// </summary>
        public Int32 Compare(Object x, Object y) {
            WebCam a = (WebCam)x;
            WebCam b = (WebCam)y;
            System.Collections.CaseInsensitiveComparer c = new System.Collections.CaseInsensitiveComparer();
            return c.Compare(a.Url, b.Url);
        }
    }
}
