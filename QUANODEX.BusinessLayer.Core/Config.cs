/*
 * Serializable holder for four settings strings with plain get/set properties and no checks, so
 * any of them may be null. frmAbout copies AboutTitle, AboutContent and AboutContact from the
 * object Manager.Instance.GetConfig() returns into its labels, and UserType is carried alongside
 * them.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class Config
    {

        #region private

        private string _aboutTitle;
        private string _aboutContent;
        private string _aboutContact;
        private string _userType;
        #endregion

        public string AboutTitle
        {
            get { return _aboutTitle; }
            set { _aboutTitle = value; }
        }

        public string AboutContent
        {
            get { return _aboutContent; }
            set { _aboutContent = value; }
        }

        public string AboutContact
        {
            get { return _aboutContact; }
            set { _aboutContact = value; }
        }

        public string UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }
    }
}
