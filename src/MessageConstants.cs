/*
 * Keeps the user-facing message and dialog-title texts as public static string fields, grouped for
 * validation prompts, license notices, save results and path checks. The fields are not readonly
 * or const, so any code can reassign them at runtime. The two fields that concatenate other values
 * get their final text once, when the class is first initialized.
 */
using System;

namespace SolnoLin
{
    public class MessageConstants
    {
        public static string SelectEpgFolder = "Please select epg xml folder location.";
        /// <summary>
        /// The {0} placeholder appears twice and both take the same single string.Format argument.
        /// The \n escapes put literal line breaks into the dialog text.
        /// </summary>
        public static string LicenseNotAvailable = "There is not available a license for {0}.\nTo use this Guide, you should get a license for {0}.\n Go to get a license?";
        public static string LiceEntryNotAvailableInReg = "There is not available a license information in registry.";
        public static string MsgBoxTitleInfo = "Information";
        public static string ParamNotFilled = "Some of the parameters are not filled.";
        public static string ConfigSaved = "Configuration settings saved.";
        public static string MsgBoxTitleError = "Error";
        /// <summary>
        /// Environment.NewLine is added when the class initializes, so the break matches the
        /// platform the process runs on.
        /// </summary>
        public static string NetworkIssue = "Application not responding properly due to: " + Environment.NewLine  + "Network problem or Internet connection problem";
        public static string CountryZipCodeEmpty = "Country or Zip Code is empty, Please fill.";
        public static string ProgramNoEmpty = "Program Number should not be empty.";
        public static string PTCNoEmpty = "PTC Number should not be empty.";
        public static string DisplayNoEmpty = "Display No. should not be empty.";
        /// <summary>
        /// The range here is only wording and checks nothing. If the accepted range changes, this
        /// text must be edited to match by hand.
        /// </summary>
        public static string PTCNoRange = "PTC Number should be between (1-135).";
        public static string DisplayNoRange = "Display Number range should be between (1-999).";
        public static string DisplayNoProgramNo = "Already Display Number and Program Number Exist.";
        public static string PTCNoProgramNo = "Already PTC Number and Program Number Exist.";
        public static string NoItemtoDelete = "There is no item to delete.";
        public static string ChkItemtoDelete = "Please check item to delete.";
        public static string MsgBoxTitleWarning = "Warning";
        public static string ConfirmToDelete = "Do you want to delete channel(s)?";
        public static string DispNoPTCNoNotUpdated = "Display number or PTC Number are not updated.";
        /// <summary>
        /// The 999 in this text matches the upper bound in DisplayNoRange, so those two messages
        /// should change together.
        /// </summary>
        public static string ChannelsCountNotGtThn999 = "No of Channels cannot be more than 999.";
        public static string DataSaved = "Data saved successfully.";
        public static string ChannelwithMissingPTC = "Channel with missing PTC details, will be discarded.";

        public static string DataAutoSaved = "Data Auto Update successfully.";

        public static string ErrorinXMLDoc = "There is an error in EPG Broker XML document.";
        public static string FileLocation = "Can not Save files at selected location. Please choose another path!";

        /*File Path Constants*/
        public static string SelectValidPath = "Please select valid path.";
        /// <summary>
        /// CONST_MAX_PATH_LENGTH is turned into text once, at class initialization, and the
        /// resulting message keeps that number from then on.
        /// </summary>
        public static string SelectPathWithLength = "Please select save path have length < " + Constants.CONST_MAX_PATH_LENGTH + " character";
    }
}
