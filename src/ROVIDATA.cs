/*
 * Holds the string settings for the remote service: an authentication URL, device and model
 * identifiers, an application key, a country, a secret used in token hashing, and the URL prefixes
 * for each data request. Each property simply reads and writes its own private field, so every
 * value is null until assigned. ServerAccess.LoadGarneliaConfig fills one instance from constants
 * and keeps it in a static property shared by all request methods.
 */
using System.Timers;

namespace SolnoLin
{
    public class ROVIDATA
    {
        string AuthURL_Val;

        public string AuthURL
        {
            get { return AuthURL_Val; }
            set { AuthURL_Val = value; }
        }
        
        string duid_Val;

        public string duid
        {
            get { return duid_Val; }
            set { duid_Val = value; }
        }

        /// <summary>
        /// Appended after the seed key and a plus sign, then SHA-1 hashed by
        /// ServerAccess.GenerateSHA1.
        /// </summary>
        string sec_Val;

        public string seckey
        {
            get { return sec_Val; }
            set { sec_Val = value; }
        }

        string ModelId_Val;

        public string ModelId
        {
            get { return ModelId_Val; }
            set { ModelId_Val = value; }
        }

        string Appkey_Val;

        public string Appkey
        {
            get { return Appkey_Val; }
            set { Appkey_Val = value; }
        }

        string Country_Val;

        public string country
        {
            get { return Country_Val; }
            set { Country_Val = value; }
        }

        /// <summary>
        /// Used as URL prefixes: the request methods append the country code directly, with no
        /// separator, so each prefix must end where the country value belongs.
        /// </summary>
        string Gen_Val;

        public string Genurl
        {
            get { return Gen_Val; }
            set { Gen_Val = value; }
        }

        string today_Val;

        public string todayurl
        {
            get { return today_Val; }
            set { today_Val = value; }
        }

        string Hedend_Val;

        public string Hedendurl
        {
            get { return Hedend_Val; }
            set { Hedend_Val = value; }
        }

        string gallery_Val;

        public string galleryurl
        {
            get { return gallery_Val; }
            set { gallery_Val = value; }
        }

        /// <summary>
        /// Prefix for the whole-country headend request made by ServerAccess.getheadend_country.
        /// </summary>
        string HeadendCountry_val;

        public string HendendCountry
        {
            get { return HeadendCountry_val; }
            set { HeadendCountry_val = value; }
        }

        public ROVIDATA()
        {

        }
    }
}
