using System;

namespace ObbeRa.Threading
{
    public class FileSaveThread : Thread
    {
        private String m_strData;
        private String m_strFilePath;
        private TimeSpan m_tsMaxTry;
        private DateTime m_dtStart;
        private Exception m_exLast;

        public FileSaveThread(String strData, String strFilePath)
        {
            m_strData = strData;
            m_strFilePath = strFilePath;

            // Saving keeps retrying for up to two minutes.
            m_tsMaxTry = new TimeSpan(0, 2, 0);

            m_dtStart = DateTime.MinValue;

            // Attempts are 1 ms apart.
            SleepTime = 1;
        }

        public override void Do()
        {
            // The clock starts at the first attempt, not when the object is built.
            if (m_dtStart == DateTime.MinValue)
                m_dtStart = DateTime.Now;

            if (DateTime.Now - m_dtStart > m_tsMaxTry)
            {
                // Giving up reports the last write error to the error handler.
                HandleError(new Exception(string.Format("Unable to save file [{0}] within {1}!", m_strFilePath, m_tsMaxTry), m_exLast));
                Stop();
                return;
            }

            try
            {
                Common.DiskFile.ToFile(m_strData, m_strFilePath);
                // Stop ends the loop after a successful write. A failed write is kept and
                // tried again on the next pass.
                Stop();
            }
            catch (Exception ex)
            {
                m_exLast = ex;
            }
        }
    }
}
