/*
 * Holds the settings of one webcam entry as a serializable object and works out the address from
 * which a camera image can be fetched. The static GetImageUrl handles a VB camera with no stored
 * image address by downloading the camera's page and building the address from the applet's URL
 * parameter. For a static camera it uses the page address itself, and it can optionally request
 * the image to check that it answers. GetMoreInfoUrl picks the best link for details about an
 * entry, and WebCamUrlComparer orders entries by page address regardless of case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace WebCamSaver
{
    /// <summary>
    /// Description of WebCam.
    /// </summary>
    [Serializable]
    public class WebCam
    {
        /// <summary>
        /// The two working types have the values 0 and 1, and WebCamTypeInvalid is fixed at 9999;
        /// GetImageUrl throws InvalidOperationException for any type other than the first two.
        /// </summary>
        public enum WebCamType { WebCamTypeVB, WebCamTypeStatic, WebCamTypeInvalid=9999 };

        string description;
        string url;
        WebCamType type;
        /// <summary>
        /// The shorter constructors set this to 99.0 and set updateSecs to 120.
        /// </summary>
        float tzOffset;
        int updateSecs;
        string imageUrl;
        DateTime added;
        bool enabled;
        /// <summary>
        /// The shorter constructors set this to -1; GetMoreInfoUrl treats any value of 0 or more as
        /// a directory entry.
        /// </summary>
        int directoryId;
        string country;

        /// <summary>
        /// Chooses the link in order of preference: a directory page when DirectoryId is 0 or above
        /// (id 42 gives an address ending in id=42), else Url when it is neither null nor empty,
        /// else ImageUrl, which may itself be null or empty.
        /// </summary>
        public string GetMoreInfoUrl()
        {
            string info = null;

            if (DirectoryId >= 0)
            {
                // Invariant culture formats the id as plain digits whatever the user's locale is.
                info = string.Format(CultureInfo.InvariantCulture,
                    "http://vendor.example/products/webcamsaver/Cam.aspx?id={0}",
                    DirectoryId);
            }
            else if (!string.IsNullOrEmpty(Url))
            {
                info = Url;
            }
            else
            {
                info = ImageUrl;
            }

            return info;
        }

        /// <summary>
        /// Returns the address of a single camera image, blocking on each network call; errors from
        /// the page or image request, such as a WebException, are not caught here and reach the
        /// caller, and each request's timeout comes from NewUserSettings.Settings.WebTimeout.
        /// </summary>
        static public string GetImageUrl(string webCamUrl, string webCamImageUrl, WebCamType type, bool testImageConnection)
        {
            string imageUrl = null;
            if (WebCamType.WebCamTypeVB == type)
            {
                // A stored image address is used as it is, so the page is downloaded only when
                // none is stored.
                if (string.IsNullOrEmpty(webCamImageUrl))
                {
                    HttpWebRequest pageRequest = (HttpWebRequest)WebRequest.Create(webCamUrl);
                    pageRequest.Timeout = NewUserSettings.Settings.WebTimeout;
                    HttpWebResponse pageResponse = (HttpWebResponse)pageRequest.GetResponse();
                    string content = string.Empty;
                    using (Stream stream = pageResponse.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            content = sr.ReadToEnd();
                        } // using sr
                    } // using stream

                    pageResponse.Close();

                    // Determine URL from VB camera web page
                    // The page contains the LiveApplet.class followed by <PARAM NAME=URL VALUE="http://203.0.113.106/
                    // The image URL is constructed from the base URL in that param: http://203.0.113.106//-wvhttp-01-/GetOneShot

                    int liveAppletIndex = -1;
                    int urlStartIndex = -1;
                    int urlEndIndex = -1;
                    // The search below is a chain of steps, each starting from where the previous
                    // one matched; found turns false at the first miss and the remaining steps are
                    // skipped.
                    bool found = true;
                    // The URL value ends at the first double quote, closing angle bracket, space,
                    // tab, carriage return or line feed.
                    char[] urlEnd = "\"> \t\r\n".ToCharArray();
                    string lowerContent = content.ToLower();
                    // Matching runs on the lower-cased page; the image address is taken from the
                    // page as written, so a case-sensitive path keeps its case.
                    liveAppletIndex = lowerContent.IndexOf("liveapplet.class");
                    if (-1 == liveAppletIndex)
                    {
                        found = false;
                    }
                    if (found)
                    {
                        // Searching from the applet's position ties the parameter to that applet
                        // rather than to an earlier "url" elsewhere on the page.
                        urlStartIndex = lowerContent.IndexOf("url", liveAppletIndex);
                        if (-1 == urlStartIndex)
                        {
                            found = false;
                        }
                    }
                    if (found)
                    {
                        // The address begins at the first "http" after that "url" text, which
                        // moves past the NAME and VALUE attributes to the value itself.
                        urlStartIndex = lowerContent.IndexOf("http", urlStartIndex);
                        if (-1 == urlStartIndex)
                        {
                            found = false;
                        }
                    }
                    if (found)
                    {
                        // Locate the end quote of URL value, stop at whitespace or end angle
                        urlEndIndex = lowerContent.IndexOfAny(urlEnd, urlStartIndex);
                        // If the page ends without any terminator character after the address, the
                        // camera is treated as not found.
                        if (-1 == urlEndIndex)
                        {
                            found = false;
                        }
                    }
                    // The extracted text starts with "http" and stops before a terminator, so it
                    // is at least four characters long and reading its last character is always in
                    // range.
                    if (found)
                    {
                        // Somewhere in the middle - extract URL
                        string url = content.Substring(urlStartIndex, urlEndIndex - urlStartIndex);

                        // Depending on whether the url ends in a / we have to add a / or not
                        if ('/' == url[url.Length - 1])
                        {
                            imageUrl = url + "-wvhttp-01-/GetOneShot";
                        }
                        else
                        {
                            imageUrl = url + "/-wvhttp-01-/GetOneShot";
                        }
                    }
                    else
                    {
                        // Any missed step, such as a page without the applet, ends here instead of
                        // returning null.
                        throw new InvalidOperationException("Did not find VBCam on page");
                    }
                }
                else
                {
                    imageUrl = webCamImageUrl;
                }
            }
            else if (WebCamType.WebCamTypeStatic == type)
            {
                // For a static camera the page address is the image address, and webCamImageUrl is
                // ignored.
                imageUrl = webCamUrl;
            }
            else
            {
                throw new InvalidOperationException("Unsupported webcam type");
            }

            // The test only checks that the image address answers: a failure throws from
            // GetResponse, and on success the body is closed unread.
            if (testImageConnection)
            {
                // Now attempt to fetch the image
                HttpWebRequest imageRequest = (HttpWebRequest)WebRequest.Create(imageUrl);
                imageRequest.Timeout = NewUserSettings.Settings.WebTimeout;
                HttpWebResponse imageResponse = (HttpWebResponse)imageRequest.GetResponse();
                imageResponse.Close();
            }

            return imageUrl;
        }

        public string ImageUrl
        {
            get 
            {
                return imageUrl;
            }   
            set 
            {
                imageUrl = value;
            }
        }

        public DateTime Added
        {
            get
            {
                return added;
            }
            set
            {
                added = value;
            }
        }

        public int UpdateSecs
        {
            get
            {
                return updateSecs;
            }
            set 
            {
                updateSecs = value;
            }
        }

        public float TzOffset
        {
            get 
            {
                return tzOffset;
            }
            set
            {
                tzOffset = value;
            }
        }

        public string Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
            }
        }

        public int DirectoryId
        {
            get 
            {
                return directoryId;
            }
            set 
            {
                directoryId = value;
            }
        }

        /// <summary>
        /// Default entry: VB type, enabled, not in the directory (-1), added now, with a time zone
        /// offset of 99.0 and 120 update seconds.
        /// </summary>
        public WebCam()
            : this(string.Empty, string.Empty, WebCamType.WebCamTypeVB, 99.0F, 120, string.Empty, DateTime.Now, true, -1, string.Empty)
        {
        }

        public WebCam(string description, string url, WebCamType type)
            : this(description, url, type, 99.0F, 120, string.Empty, DateTime.Now, true, -1, string.Empty)
        {
        }

        /// <summary>
        /// Assigns through the properties, which store each value as given without checks, so null
        /// strings or negative numbers are kept.
        /// </summary>
        public WebCam(string description, string url, WebCamType type, float tzOffset, int updateSecs, string imageUrl,
            DateTime added, bool enabled, int directoryId, string country)
        {
            Description = description;
            Url = url;
            Type = type;
            TzOffset = tzOffset;
            UpdateSecs = updateSecs;
            ImageUrl = imageUrl;
            Added = added;
            Enabled = enabled;
            DirectoryId = directoryId;
            Country = country;
        }

        public string Description
        {
            get
            {
                return description;
            }
            set 
            {
                description = value;
            }
        }

        public string Url
        {
            get 
            {
                return url;
            }
            set 
            {
                url = value;
            }
        }

        public WebCamType Type
        {
            get 
            {
                return type;
            }
            set 
            {
                type = value;
            }
        }

        public bool Enabled
        {
            get 
            {
                return enabled;
            }   
            set
            {
                enabled = value;
            }
        }
    } // public class WebCam

    public class WebCamUrlComparer : System.Collections.IComparer
    {
        public WebCamUrlComparer()
        {
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            WebCam webCamX = (WebCam)x;
            WebCam webCamY = (WebCam)y;
            return new System.Collections.CaseInsensitiveComparer().Compare(webCamX.Url, webCamY.Url);
        }

        #endregion
    }
} // namespace WebCamSaver
