/*
 * Talks to an HTTP update server on ClassDefine.HTTP_SERVER_PORT_NO: it checks that the server is
 * reachable, probes for a lock file, reads file sizes and downloads files, either inline through a
 * 2048-byte copy loop or through a modal DownloadForm. File URLs are the root (server and port),
 * then the model path from SetHTTPModel, then the file name, so SetHTTPModel should run before the
 * path-based calls. Failures are caught, and methods return false or 0 instead of throwing; most
 * of them also log through ClassDefine.WriteUpdateLog and keep the error text in LastMessage. The
 * two delegate fields let the caller show progress and ask for cancellation.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using CommonLib;

namespace ServiceManagerApp {
	public class ClassUpdateHTTP {

		public delegate bool CheckCancelProcess();
		/// <summary>
		/// nMaxValue and nCurValue use a 0–1000 scale; fVisible is false only on the last call of a
		/// download.
		/// </summary>
		public delegate void DisplayProgress(string szFileName, bool fVisible, int nMaxValue, int nCurValue, long nFileSize, DateTime dtStartTime);
		public DisplayProgress ProgressView;
		public CheckCancelProcess CheckCancel;


		private string m_szHTTP_IP = "";
		private string m_szHTTP_ROOT = "";
		private string m_szHTTP_PATH = "";
		private string m_szLastMessage = "";
		/// <summary>
		/// Milliseconds, because HttpWebRequest.Timeout is in milliseconds, so the default is 20
		/// seconds.
		/// </summary>
		private int m_nTimeout = 20000;

		public string RootPath { get { return( m_szHTTP_ROOT ); } }
		public string LastMessage { get { return( m_szLastMessage ); } }


		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="szServerIP"></param>
		public ClassUpdateHTTP( string szServerIP ) {

			m_szHTTP_IP = szServerIP;
			m_szHTTP_ROOT = "http://" + szServerIP + ":" + ClassDefine.HTTP_SERVER_PORT_NO + "/";
		}


		/// <summary>
		/// 타임아웃 설정
		/// </summary>
		/// <param name="nTimeout"></param>
		public void SetTimeout( int nTimeout ) {

			m_nTimeout = nTimeout;
		}


		/// <summary>
		/// HTTP 서버 path 설정
		/// </summary>
		/// <param name="szServerIP"></param>
		/// <param name="szHTTP_Path"></param>
		public void SetHTTPModel( string szServerIP, string szHTTP_Path ) {
			
			m_szHTTP_IP = szServerIP;
			m_szHTTP_ROOT = "http://" + szServerIP + ":" + ClassDefine.HTTP_SERVER_PORT_NO + "/";
			// The trailing slash lets file names be appended directly when URLs are built.
			m_szHTTP_PATH = szHTTP_Path + "/";
		}


		/// <summary>
		/// Lock 유무를 판단한다.
		/// </summary>
		/// <returns></returns>
		public bool IsLocking() {

			bool Return = false;
			StreamReader sr = null;


			try {

				HttpWebRequest Req = (HttpWebRequest)WebRequest.Create( m_szHTTP_ROOT + m_szHTTP_PATH + ClassDefine.LOCK_FILE_NAME );
				Req.Timeout = m_nTimeout;
				Req.Method = "GET";

				HttpWebResponse Res = (HttpWebResponse)Req.GetResponse();
				sr = new StreamReader( Res.GetResponseStream() );

				// Reached only when the GET for the lock file succeeds. GetResponse throws
				// WebException for error statuses such as 404, so a missing lock file, or any
				// network error, gives false.
				Return = true;

			} catch( Exception Ex ) {
				
				// Unlike the other methods, this one neither logs to the update log nor sets
				// LastMessage.
				Debug.WriteLine( Ex.Message );
			
			} finally {

				if( null != sr ) sr.Close();
			}

			return( Return );
		}


		/// <summary>
		/// HTTP Server 접속 확인
		/// </summary>
		/// <returns></returns>
		public bool CheckHTTPServer() {

			bool Return = false;
			StreamReader sr = null;

			try {

				// Only the root is requested, so this tests the server and port whatever the model
				// path is.
				HttpWebRequest Req = (HttpWebRequest)WebRequest.Create( m_szHTTP_ROOT );
				Req.ReadWriteTimeout = m_nTimeout;
				Req.Timeout = m_nTimeout;
				Req.Method = "GET";

				HttpWebResponse Res = (HttpWebResponse)Req.GetResponse();
				sr = new StreamReader( Res.GetResponseStream() );

				Return = true;

			} catch( Exception Ex ) {

				ClassDefine.WriteUpdateLog("HTTP", "Connect Check Error : " + Ex.Message );
				m_szLastMessage = Ex.Message;
			
			} finally {

				if( null != sr ) sr.Close();
			}

			return( Return );
		}


		/// <summary>
		/// 파일을 HTTP 서버로부터 Download 한다.
		/// </summary>
		/// <param name="szDownloadName">다운로드할 파일명</param>
		/// <param name="szFileName">다운로드 할 경로와 파일이름</param>
		/// <returns></returns>
		public bool BlockDownload( string szDownloadName, string szFileName ) {

			long nDownloadFileSize = 0;
			DateTime StartTime = DateTime.Now;
			if( null != ProgressView ) {

				// The size costs an extra GET and is fetched only when a progress callback exists
				// to use it.
				nDownloadFileSize = GetFileSize( szDownloadName );
				ProgressView( szFileName, true, 1000, 0, nDownloadFileSize, StartTime );
			}

			bool Return = false;
			bool fCancel = false;
			Stream s = null;
			FileStream f = null;
			StreamReader sr = null;

			try {

				HttpWebRequest Request = (HttpWebRequest)WebRequest.Create( m_szHTTP_ROOT + m_szHTTP_PATH + szDownloadName );
				Request.Timeout = m_nTimeout;

				HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
				s = Response.GetResponseStream();

				String sFileName = Path.GetFileName( Request.RequestUri.AbsolutePath );
				// If the URI path has no file name, for example an empty szDownloadName, nothing
				// is written to disk and the method still returns true.
				if( sFileName.Length == 0 ) {

					sr = new StreamReader( s );

				} else {

					f = File.Create( szFileName );

					byte[] buffer = new byte[2048];
					long totalBytesRead = 0;
					while( true ) {

						// Cancellation is checked before each read; a cancelled download leaves a
						// partial file and returns false.
						if( null != CheckCancel && CheckCancel() ) {
								
							fCancel = true;
							break; 
						}

						int bytesRead = s.Read( buffer, 0, buffer.Length );
						if( 0 == bytesRead ) { break; }

						f.Write( buffer, 0, bytesRead );

						if( null != ProgressView ) {

							totalBytesRead += bytesRead;
							// Example: with a size of 4096 bytes, after 2048 bytes the value is
							// 2048*1000/4096 = 500. An unknown size (0 or -1) always reports 0.
							ProgressView( szFileName, true, 1000, 0 < nDownloadFileSize ? (int)((totalBytesRead*1000)/nDownloadFileSize) : 0, nDownloadFileSize, StartTime );
						}
					}
				}

				Return = !fCancel;

			} catch( Exception Ex ) {
				
				ClassDefine.WriteUpdateLog("HTTP", "File Download Error : " + Ex.Message );
				m_szLastMessage = Ex.Message;

			} finally {

				// Closing the reader also closes the response stream it wraps, so the stream is
				// closed directly only when no reader exists.
				if( null != sr ) sr.Close();
				else if( null != s ) s.Close();
				if( null != f ) f.Close();
			}

			if( null != ProgressView ) {

				// A final call with fVisible false lets the caller hide its progress display, even
				// after a failure.
				ProgressView( szFileName, false, 0, 0, nDownloadFileSize, StartTime );
			}
		
			return( Return );
		}


		/// <summary>
		/// 파일을 HTTP 서버로부터 Download 한다.
		/// </summary>
		/// <param name="szDownloadName">다운로드할 파일명</param>
		/// <param name="szFileName">다운로드 할 경로와 파일이름</param>
		/// <returns></returns>
		public bool Download( string szDownloadName, string szFileName, string szOldVersion, string szNewVersion, bool fResumeDownload, bool fRelease, string szReleaseNote ) {

			long nDownloadFileSize = GetFileSize( szDownloadName );
			// The form performs the transfer itself; this method returns true only when the form
			// closes with DialogResult.OK.
			DownloadForm frmDownload = new DownloadForm( m_szHTTP_PATH, szOldVersion, szNewVersion, m_szHTTP_ROOT + m_szHTTP_PATH, szDownloadName, szFileName, nDownloadFileSize, fResumeDownload, fRelease, szReleaseNote );
			DialogResult Result = frmDownload.ShowDialog();
			frmDownload.Dispose();
			if( DialogResult.OK == Result ) {

				return( true );
			}

			return( false );
		}


		/// <summary>
		/// FIle Size 얻기
		/// </summary>
		/// <param name="szFilename"></param>
		/// <returns></returns>
		public long GetFileSize( string szFilename ) {

			long nResult = 0;
			Stream s = null;

			try {

				HttpWebRequest Request = (HttpWebRequest)WebRequest.Create( m_szHTTP_ROOT + m_szHTTP_PATH + szFilename );
				Request.Timeout = m_nTimeout;
				Request.Method = "GET";

				HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
				s = Response.GetResponseStream();

				// ContentLength is -1 when the server sends no length; the body is not read, and
				// the stream is closed in finally. Errors give 0.
				nResult = Response.ContentLength;

			} catch( Exception Ex ) {
				
				ClassDefine.WriteUpdateLog("HTTP", "Get File Size Error : " + Ex.Message );
				m_szLastMessage = Ex.Message;

			} finally {

				if( null != s ) s.Close();
			}
		
			return( nResult );
		}
	}
}
