/*
 * Builds a static table that maps numeric service error codes to short English descriptions. The
 * static constructor fills it once, before the class is first used. The codes fall into the groups
 * 100–111, 204–212, 500–502, 600–603 and 610–612, and the other numbers in those ranges have no
 * entry.
 */
using System;
using System.Collections.Generic;

namespace SolnoLin
{
    class ErrorDictionary
    {

        /// <summary>
        /// Readonly stops the field from being reassigned, but the dictionary itself stays
        /// writable. Reading an unlisted code with the indexer throws KeyNotFoundException: code
        /// 103 returns a description, while 200 throws. TryGetValue returns false instead of
        /// throwing.
        /// </summary>
        public static readonly Dictionary<int, string> errorDescriptions;
        /// <summary>
        /// Dictionary.Add throws on a repeated key. A duplicate code in this list would make the
        /// type initializer fail, and every later access to ErrorDictionary would then throw
        /// TypeInitializationException.
        /// </summary>
        static ErrorDictionary()
        {
            errorDescriptions = new Dictionary<int, string>();
            
            errorDescriptions.Add(100, "Invalid Parameter");
            errorDescriptions.Add(101, "Invalid AppKey");
            errorDescriptions.Add(102, "Invalid Firmware Code");
            errorDescriptions.Add(103, "Invalid DUID (Device Unique ID)");
            errorDescriptions.Add(104, "Invalid Session Token");
            errorDescriptions.Add(105, "Permission Denied");
            errorDescriptions.Add(106, "Not Implemented");
            errorDescriptions.Add(107, "Invalid Service Request");
            errorDescriptions.Add(108, "Unknown IP location");
            errorDescriptions.Add(109, "Invalid Model ID");
            errorDescriptions.Add(110, "Invalid Country");
            errorDescriptions.Add(111, "Invalid APP Version");

            errorDescriptions.Add(204, "Binding already exists");
            errorDescriptions.Add(205, "No binding");
            errorDescriptions.Add(206, "Access Denied");
            errorDescriptions.Add(207, "HTTPS only");
            errorDescriptions.Add(208, "Out of Memory");
            errorDescriptions.Add(209, "Invalid HTTP Method");
            errorDescriptions.Add(210, "Invalid AuthToken");
            errorDescriptions.Add(211, "Invalid Official Language");
            errorDescriptions.Add(212, "Favorite Limit Exceeded");

            errorDescriptions.Add(500, "Internal Server Error");
            errorDescriptions.Add(501, "Null Reference Exception");
            errorDescriptions.Add(502, "Timeout Exception");
            
            errorDescriptions.Add(600, "No Registration");
            errorDescriptions.Add(601, "New Version Exsits");
            errorDescriptions.Add(602, "No Country Matching");
            errorDescriptions.Add(603, "No Terms Exist");

            errorDescriptions.Add(610, "Invaild Headend ID or Device Type");
            errorDescriptions.Add(611, "Invalid Zipcode");
            errorDescriptions.Add(612, "Old Client Version");
        
        
        
        }
    }
}
