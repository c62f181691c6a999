/*
 * Appends timestamped lines to a daily text file whose name is the constructor's prefix followed
 * by the current date. Each WriteLog call builds the path, creates the file if it is missing,
 * opens it for append, writes one line and closes it, so no file handle is held between calls.
 * Errors are caught and reported only to the debug output.
 */
using System;
using System.IO;
using System.Diagnostics;
using CommonLib;


namespace ServiceManagerApp {
	/// <summary>
	/// File 로그 출력
	/// </summary>
	public class ClassFileLog {

		private StreamWriter m_logCreater;
		private StreamWriter m_logWriter;

		private string m_szFileName = "";
		private DateTime m_dtNow = DateTime.Now;


		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="szFileName"></param>
		public ClassFileLog( string szFileName ) {

			m_szFileName = szFileName;
		}


        /// <summary>
        /// 로그파일에 로그 메시지 작성
        /// </summary>
        /// <param name="szMessage"></param>
        public void WriteLog( string szMessage ) {

            try {

                m_dtNow = DateTime.Now;
				// The prefix is joined directly to the date and ".txt", so it must carry its own
				// folder and separator; a new file starts each calendar day.
				string PathFileName = m_szFileName + m_dtNow.ToString("yyyyMMdd") + ".txt";

                // 파일이 없으면
                if( !File.Exists( PathFileName ) ) {

                    // 로그 파일 생성
                    m_logCreater = File.CreateText( PathFileName );
                    m_logCreater.Close();
                }

                m_logWriter = File.AppendText( PathFileName );
                using( m_logWriter ) {

					m_logWriter.WriteLine( "[" + m_dtNow.ToString("yyyy-MM-dd HH:mm:ss") + "] " + szMessage );
					m_logWriter.Close();
                }

            } catch( Exception e ) {

                // The exception is not rethrown, so the caller never learns that the line was
                // lost.
                Debug.WriteLine( "Log Write Error [" + szMessage + "] : " + e.Message );
            }
        }
	}
}
