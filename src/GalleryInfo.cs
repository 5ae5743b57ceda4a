/*
 * Plain data holder with eight string properties, each reading and writing its own private field
 * with no validation or conversion, so every value stays exactly as assigned and an unset property
 * reads as null.
 */
namespace SolnoLin
{
    public class GalleryInfo
    {
        private string m_source;
        private string m_number;
        private string m_name;
        private string m_alias;
        private string m_major;
        private string m_minor;
        private string m_ptc;
        private string m_modulation;

        public string source
        {
            set { m_source = value; }
            get { return m_source; }
        }

        public string number
        {
            set { m_number = value; }
            get { return m_number; }
        }

        public string name
        {
            set { m_name = value; }
            get { return m_name; }
        }

        public string alias
        {
            set { m_alias = value; }
            get { return m_alias; }
        }

        /// <summary>
        /// major and minor are kept as strings, so any numeric meaning, ordering or comparison is
        /// left to the code that reads them.
        /// </summary>
        public string major
        {
            set { m_major = value; }
            get { return m_major; }
        }

        public string minor
        {
            set { m_minor = value; }
            get { return m_minor; }
        }

        public string ptc
        {
            set { m_ptc = value; }
            get { return m_ptc; }
        }

        /// <summary>
        /// modulation is a plain string, not the EModulation enum, so nothing here checks it
        /// against that enum's members.
        /// </summary>
        public string modulation
        {
            set { m_modulation = value; }
            get { return m_modulation; }
        }
    }
}
