using System;
using System.Collections;
using System.Threading;
using System.Net;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WebCamSaver{
	/// <summary>
	/// Thread that captures images from web cams
	/// One of these threads is running in the background
	/// whenever the screen saver is running
	/// </summary>
	public class CaptureThread {
		public delegate void NewImageHandler();
		private NewImageHandler onImageChange;
		public event NewImageHandler OnImageChange {
			// Synchronized accessors lock the instance, the same monitor ThreadEntry locks, so
			// subscribing waits out any capture in progress.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				onImageChange+=value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				onImageChange-=value;
			}
		}



		private int refreshInterval;
		private bool quitFlag;
		private bool newCamFlag;
		private bool imgAvailable;
		private bool eraseQuad;
		private string[] imgUrls;
		private Image img;
		private WebClient wc;
		private NewUserSettings userSettings;
		private WebCam[] webCams;
		private Random rng;
		private int currentCam;
		private Stream imageStream;
		private RandomCheckStack rcs;
		private HttpWebResponse theResponse;
		private ScreenSaver screenSaver;
		private string[] imgDesc;
		private DateTime[] lastCaps;
	
		public CaptureThread(ref NewUserSettings userSettings, int refreshInterval, ScreenSaver ss){
			screenSaver = ss;

			// The recent-use stack holds one fewer entry than the camera count, so at least one
			// camera is never blocked; with a single camera it keeps capacity 1.
			if(1 == userSettings.CamList.Count){
				rcs = new RandomCheckStack(1);
			} else {
				rcs = new RandomCheckStack(userSettings.CamList.Count - 1);
			}
			currentCam = 0;

			if(userSettings.QuadquadMode){
				webCams = new WebCam[16];
				imgUrls = new string[16];
				imgDesc = new string[16];	
				lastCaps = new DateTime[16];
			} else if(userSettings.QuadMode){
				webCams = new WebCam[4];
				imgUrls = new string[4];
				imgDesc = new string[4];
				lastCaps = new DateTime[4];
			} else {
				webCams = new WebCam[1];
				imgUrls = new string[1];
				imgDesc = new string[1];
				lastCaps = new DateTime[1];
			}
	
			quitFlag = false;
			imgAvailable = false;
			newCamFlag = true;
			eraseQuad = false;

			this.userSettings = userSettings;
			RefreshInterval = refreshInterval;

			rng = new Random();
			
			wc = new WebClient();
			wc.Headers.Add("user-agent","Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)");
		}
		
		/// <summary>
		/// Create a capture thread with no cam list and refresh interval
		/// for doing cam lookups from within the search window
		/// </summary>
		/// <param name="userSettings">
		/// The current user settings object
		/// </param>
		public CaptureThread(ref NewUserSettings userSettings){
			currentCam = 0;
			this.userSettings = userSettings;
			
			webCams = new WebCam[1];
			imgUrls = new string[1];
			imgDesc = new string[1];
			rcs = new RandomCheckStack(1);
	
			quitFlag = false;
			imgAvailable = false;
			newCamFlag = true;
			wc = new WebClient();
			wc.Headers.Add("user-agent","Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)");

		}

		/// <summary>
		/// Parse an image URL and get the image.
		/// This bypasses the normal camlist stuff, and should
		/// only be used from the cam lookup dialog.
		/// </summary>
		/// <param name="url">
		/// The url of the live image page
		/// </param>
		/// <param name="type">
		/// The type of url (Worldviewer or Cam)
		/// </param>
		public void ParseAndGetImage(string url, WebCam.WebCamType type){
			// The lookup constructor allocates only one slot, and currentCam stays 0, so this
			// always fills slot 0.
			webCams[currentCam] = new WebCam("Cam Lookup", url, type);
			if(false == ParseImageUrl(currentCam)){
				throw new Exception("Failed to parse image url");
			}
			GetImage(imgUrls[currentCam]);
		}
		
		/// <summary>
		/// Get image from the server on the far side
		/// </summary>
		/// <param name="url">
		/// URL of image (can come from webCam.Url if type is static,
		/// or be parsed from live image page)
		/// </param>
		public void GetImage(string url){
			imgAvailable = false;
			try {
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = userSettings.WebTimeout;
				theResponse = (HttpWebResponse)req.GetResponse();
				imageStream = theResponse.GetResponseStream();
				img = Image.FromStream(imageStream);
				
				if(img.Width > 0 && img.Height > 0){
					imgAvailable = true;

					// compute the description string to be
					// corresponding to this image
					string desc = webCams[currentCam].Description;
					
					if(userSettings.DisplayTimeZone &&
					   99 != webCams[currentCam].TzOffset){
						desc += " - ";
						desc += TimeZoneStuff.GetTzString(webCams[currentCam].TzOffset);
					}

					imgDesc[currentCam] = desc;
				}
			} catch(Exception){
				imgAvailable = false;
			}
		}
		
		/// <summary>
		/// Release the image we got off the webcam (after we've transferred it
		/// to the backbuffer surface)
		/// </summary>
		public void FreeImage(){
			imgAvailable = false;
			if(null != img){
				img.Dispose();
			}
			imageStream.Close();
			theResponse.Close();
		}


		public void ThreadEntry(){
		
			int ticks;
			int processTime;
			int sleepTime;
			bool backupFlag = false;
			bool skipNewImage = false;

			while(false == quitFlag){
				skipNewImage = false;
				try {
					lock(this){
						// Check to see if new cam
						if(newCamFlag){
							// Returning false means no camera could be chosen (for example, too
							// few cameras pass the time zone limit), and the thread ends instead
							// of spinning.
							if(false == DoNewCam()){
								imgAvailable = false;
								break;
							}
							newCamFlag = false;
							backupFlag = true;
						}

						// Capture the time
						ticks = Environment.TickCount;

						if(webCams[currentCam].Type == WebCam.WebCamType.WebCamTypeStatic){
							// There might not really be a new image,
							// check against image refresh time
							TimeSpan diff = DateTime.Now - lastCaps[currentCam];
							// Static cameras publish a fixed image only every UpdateSecs, so
							// fetching sooner would redraw the same picture; DoNewCam backdates
							// lastCaps by 50 days so a freshly chosen camera is always fetched.
							if(diff.TotalSeconds < webCams[currentCam].UpdateSecs){
								skipNewImage = true;
							}
						}
						
						// Get the image

						if(false == skipNewImage){
							GetImage(imgUrls[currentCam]);
							lastCaps[currentCam] = DateTime.Now;
						}
					}

					// Sleeping happens only when a handler is attached and an image arrived, so
					// with no subscriber or a failing camera the loop retries without pausing.
					NewImageHandler handler = onImageChange;
					if(handler != null){
						if(imgAvailable){
							// yep, it *is* new
							if(false == skipNewImage){
								backupFlag = false;
								// The handler runs on the UI thread through Invoke and blocks
								// until it returns, which lets it read Img before FreeImage
								// disposes it below.
								screenSaver.Invoke(handler);
							}

							// Check to see if we should sleep
							processTime = Environment.TickCount;
							sleepTime = 200;
							// The wrap test relies on Environment.TickCount turning negative after
							// about 24.9 days; when the clock wrapped between samples the elapsed
							// time is unknown, so the code falls back to a full refreshInterval
							// sleep.
							if(processTime > ticks){
								// no overflow
								if((processTime - ticks) < refreshInterval){
									// Compute amount of time to sleep
									sleepTime = refreshInterval - (processTime - ticks);
									// Minimum sleep is 0.2 seconds
									if(sleepTime < 200){
										sleepTime = 200;
									}
								}
								Thread.Sleep(sleepTime);
							} else {
								// overflow
								Thread.Sleep(refreshInterval);
							}
						}
					}

					// FreeImage runs only when a fetch was attempted; if that fetch failed, img may
					// be null and theResponse null or left over from an earlier fetch; a null
					// theResponse lands in the catch below.
					lock(this){
						// releasing the image isn't 100% necessary in
						// static image mode, but it doesn't hurt
						if(false == skipNewImage){
							// anything wrong with the img? release it if not
							FreeImage();
						}
					}
				} catch(Exception){
					// We get here if the new image failed (usually due
					// to timeout).  If we're asking for a new cam,
					// flag the error.
					if(backupFlag){
						newCamFlag = true;
					}
				}
				// In quad and quadquad modes each pass services the next grid slot in turn, so
				// every slot refreshes once per 4 or 16 passes.
				if(userSettings.QuadquadMode){
					currentCam++;
					if(currentCam >= 16){
						currentCam = 0;
					}
				} else if(userSettings.QuadMode){
					currentCam++;
					if(currentCam >= 4){
						currentCam = 0;
					}
				}
			}
		}


		/// <summary>
		/// Tell the capture thread to quit
		/// </summary>
	
		public void QuitThread(){
			quitFlag = true;
		}
		
		/// <summary>
		/// Tell the capture thread to get a new webcam
		/// </summary>
		public void SignalNewCam(){
			newCamFlag = true;
		}
		
		/// <summary>
		/// How often to update webcams
		/// </summary>
		public int RefreshInterval{
			set {
				refreshInterval = value;
			}
		}

		
		public Image Img {
			get {
				return img;
			}
		}

		public int CurrentCam {
			get {
				return currentCam;
			}
		}

		public bool ImgAvailable {
			get {
				return imgAvailable;
			}
		}

		public bool EraseQuad {
			get {
				return eraseQuad;
			}
			set {
				eraseQuad = value;
			}
		}

		public WebCam WebCam{
			get {
				return webCams[currentCam];
			}
		}

		public string GetQuadDescription(int camNum){
			return imgDesc[camNum];
		}

		/// <summary>
		/// We're about to get a new cam from the cam list.
		/// </summary>
		private bool DoNewCam(){
			bool success = false;

			DateTime longAgo = DateTime.Now;
			longAgo = longAgo.AddDays(-50);

			// check mode
			if(userSettings.QuadquadMode){
				for(int i=0; i<16; i++){
					// don't want any repeats in a quadquad
					// (repeats are only tolerated in quad and single mode
					lastCaps[i] = longAgo;
					success = DoNewCamWorker(i);
					if(false == success){
						break;
					}
				}
			} else if(userSettings.QuadMode){
				for(int i=0; i<4; ++i){
					// don't want any repeats in a quad
					lastCaps[i] = longAgo;
					success = DoNewCamWorker(i);
					if(false == success){
						break;
					}
				}
			} else {
				lastCaps[0] = longAgo;
				success = DoNewCamWorker(0);
			}

			
			return success;
		}		


		/// <summary>
		/// descends into camlist class to get next webcam.
		/// This will maintain list of recently used webcams
		/// to keep repeats down.
		/// </summary>
		private bool DoNewCamWorker(int camIndex){
			// false if anything goes wrong
			int camNo = 0;
			int candidateCam = 0;
			int loopGuard = 0;

			if(userSettings.CamList.Count > 1){
				
				// keep trying to get a valid cam url until we've either
				// succeeded once, or exhausted the camlist.
				bool newCamSuccess;

				// loopGuard caps the attempts at ten; after that no cam could be parsed, and the
				// method reports failure.
				do {
					loopGuard ++;
					if(10 < loopGuard){
												
						return false;
					}
					
					// Build list of candidate cameras
					ArrayList candidateCamList = GetCandidateCamList();
					
					// If we got a null list...
					if(0 == candidateCamList.Count){
						// reset and try again
						rcs.Reset();
						candidateCamList = GetCandidateCamList();
					}

					// Now see if new list is null
					if(0 < candidateCamList.Count){
						candidateCam = rng.Next(candidateCamList.Count);
						camNo = (int)candidateCamList[candidateCam];
					} else {
						// Uh-oh, no candidates available even after reset.
						// This probably means that we are limiting by timezone
						// and there are not enough cams to fill the quad screen.
						rcs.AddValue(-1);
						return false;
					}
					
					webCams[camIndex] = (WebCam)userSettings.CamList[camNo];
					
					// keep retrying until the image url of this cam
					// computes correctly.
					
					newCamSuccess = ParseImageUrl(camIndex);

				} while(false == newCamSuccess);
			} else {
				// special case: only one cam, no need for all this loopy stuff
				webCams[camIndex] = (WebCam)userSettings.CamList[camNo];
				if(false == ParseImageUrl(camIndex)){
					return false;
				}
			}

			// push cam to stack to track repeats
			rcs.AddValue(camNo);
			return true;
		}

		/// <summary>
		/// Build a list of candidate cameras for the next refresh of the image
		/// Will disqualify cams currently on screen so they can't be chosen
		/// until some time has passed.
		/// Also will limit by timezone if asked to.
		/// </summary>
		private ArrayList GetCandidateCamList(){
			ArrayList result = new ArrayList();
			for(int i=0; i<userSettings.CamList.Count; ++i){
				// Index i is skipped while it sits in the recent-use stack, which covers cameras
				// currently on screen.
				if(false == rcs.CheckValue(i)){
					// it's ok to consider this as a candidate
					if(false == userSettings.LimitByTimeZone ||
					   TimeZoneStuff.IsTzInRange(((WebCam)userSettings.CamList[i]).TzOffset,
					                             userSettings.TzLimitStart,
					                             userSettings.TzLimitEnd)){
						result.Add(i);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Parse the url of the camera's live image page to get the image url.
		/// </summary>
		private bool ParseImageUrl(int camIndex){
			bool result = true; // assume success

			switch(webCams[camIndex].Type){
				case WebCam.WebCamType.WebCamTypeStatic:
					// if camera type is static, then the url points directly
					// at the image, so no need to parse.
					imgUrls[camIndex] = webCams[camIndex].Url;
					break;
				case WebCam.WebCamType.WebCamTypeVB:
					// if camera type is worldviewer, must retrieve url
					// and parse for imageurl.
				try{	
					// okay, open the web connection...
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(webCams[camIndex].Url);
					req.Timeout = userSettings.WebTimeout;
					
					HttpWebResponse thePage = (HttpWebResponse)req.GetResponse();
					
					Stream theStream = thePage.GetResponseStream();
					StreamReader rdr = new StreamReader(theStream);
					
					string pageText;
					try{
						pageText = rdr.ReadToEnd();
					} finally {
						rdr.Close();
						thePage.Close();
					}

					int searchMax;		// maximum search point
					int start = -1;		// start of the "Url" parameter
					int httpstart = -1;	// the http prefix
					int httpend = -1;	// end of the url

					// Search for liveapplet.class (case insensitive)
					// to see if we're at the right place
					string lowerPageText = pageText.ToLower();
					// The first position of this marker is where the search for the url parameter
					// starts, so an earlier url attribute is not matched.
					searchMax = lowerPageText.IndexOf("liveapplet.class");
					
					if(-1 == searchMax){
						// Uh-oh
						result = false;
					}

					// Get the index of the Url parameter starting
					// at the end of the liveapplet.class string
					if(result){
						start = lowerPageText.IndexOf("url",searchMax);
						if(-1 == start){
							// Uh-oh
							result = false;
						}
					}

					// Find the start of the URL string starting at the Url param
					if(result){
						httpstart = lowerPageText.IndexOf("http", start);

						if(-1 == httpstart){
							result = false;
						}
					}

					// Find the end of the URL string starting at the
					// http element of the url
					if(result){
						// The URL ends at the first quote, angle bracket or whitespace after
						// "http"; the lowercased copy is searched, and the URL is taken from the
						// page as written.
						char[] delims = {'\"', '>', ' ', '\t', '\r', '\n'};

						httpend = lowerPageText.IndexOfAny(delims, httpstart);
						if(-1 == httpend){
							result = false;
						}
					}

					// Finally, build the image URL, and check against the Oneshot
					// URL.  If this fails, then it really isn't a worldviewer site,
					// so we bail out.
					if(result){
						string baseUrl = pageText.Substring(httpstart, httpend - httpstart);
						
						// Avoids a doubled slash whether or not the page's base URL ends in one.
						if('/' == baseUrl[baseUrl.Length-1]){
							imgUrls[camIndex] = baseUrl + "-wvhttp-01-/GetOneShot";
						} else {
							imgUrls[camIndex] = baseUrl + "/-wvhttp-01-/GetOneShot";
						}
						
						// A test request proves the built snapshot URL answers before the camera
						// is accepted; only the response status is checked, and the body is
						// discarded.
						try{
							req = (HttpWebRequest)WebRequest.Create(imgUrls[camIndex]);
							req.Timeout = userSettings.WebTimeout;

							thePage = (HttpWebResponse)req.GetResponse();
							thePage.Close();
						} catch(Exception) {
							result = false;
						}
					}
				} catch(Exception){
					result = false;
				}
					
					break;
				default:
					result = false;
					break;
			}

			// if the url has gone bad, take it off the rcs, it's useless.
			if(false == result){
				rcs.AddValue(-1);
			}

			return result;
		}		
	}
}
