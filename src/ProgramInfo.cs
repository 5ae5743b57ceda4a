/*
 * Plain data record of eight string properties, each passing straight through to one private
 * field; nothing is parsed or checked, and an unset property returns null.
 */
namespace SolnoLin
{
    public class ProgramInfo
    {
        private string m_source;
        private string m_synopsis;
        private string m_number;
        private string m_programID;
        private string m_starttime;
        private string m_duration;
        private string m_title;
        private string m_genre_Show;

        public string source
        {
            set { m_source = value; }
            get { return m_source; }
        }

        public string synopsis
        {
            set { m_synopsis = value; }
            get { return m_synopsis; }
        }

        public string number
        {
            set { m_number = value; }
            get { return m_number; }
        }

        /// <summary>
        /// ProgramID is the only property here with a leading capital, so callers must match that
        /// casing.
        /// </summary>
        public string ProgramID
        {
            set { m_programID = value; }
            get { return m_programID; }
        }

        /// <summary>
        /// starttime and duration are stored as raw strings; no time format or unit is enforced, so
        /// readers have to parse them.
        /// </summary>
        public string starttime
        {
            set { m_starttime = value; }
            get { return m_starttime; }
        }

        public string duration
        {
            set { m_duration = value; }
            get { return m_duration; }
        }

        public string title
        {
            set { m_title = value; }
            get { return m_title; }
        }

        /// <summary>
        /// GenreId_Show reads and writes m_genre_Show, a field whose name differs from the
        /// property's name.
        /// </summary>
        public string GenreId_Show
        {
            set { m_genre_Show = value; }
            get { return m_genre_Show; }
        }
    }
}
