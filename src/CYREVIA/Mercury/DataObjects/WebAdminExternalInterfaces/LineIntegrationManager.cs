/*
 * Holds the data for the line integration matrix screen as plain serializable objects with no
 * database access and no logic beyond storage. IntegrationMatrixItemJSON describes one matrix
 * cell: its origin and destination line, direction and section, the integration value, time and
 * type, linked application ids, and an int edit state. IntegrationMatrixJSON gathers those cells
 * in a string-keyed dictionary, next to the prebuilt table markup and a string-to-string map of
 * title handlers. Every field starts null or 0, and the only initialisation anywhere is the
 * container's constructor, which creates both dictionaries.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.Common;
using System.Web;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions.Queries;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Serializable carrier for one cell of the line integration matrix. All values are strings so
    /// they can be posted back from the page as they are.
    /// </summary>
    [Serializable()]
    public class IntegrationMatrixItemJSON
    {
        /// <summary>
        /// SeqId and ParentId are plain strings with no relation enforced here; any link between
        /// items is the caller's responsibility.
        /// </summary>
        private string _SeqId = null;
        private string _ParentId = null;
        /// <summary>
        /// Like every string field here, this one stays null until set. Null and the empty string
        /// remain distinct values, because no property converts one into the other.
        /// </summary>
        private string _LI_ID = null;
        /// <summary>
        /// The origin fields are TYPE, ID, DESC, DIR, FL_DIR and DIR_DESC. The destination fields
        /// from LI_DEST_TYPE onward repeat the same six names, so a change to one side's shape
        /// needs the same change on the other.
        /// </summary>
        private string _LI_ORIG_TYPE = null;
        private string _LI_ORIG_ID = null;
        private string _LI_ORIG_DESC = null;
        private string _LI_ORIG_DIR = null;
        /// <summary>
        /// Each FL_ field sits beside the value of the same name. This class pairs them only by
        /// name and never reads either one.
        /// </summary>
        private string _FL_LI_ORIG_DIR = null;
        private string _LI_ORIG_DIR_DESC = null;
        private string _LI_DEST_TYPE = null;
        private string _LI_DEST_ID = null;
        private string _LI_DEST_DESC = null;
        private string _LI_DEST_DIR = null;
        private string _FL_LI_DEST_DIR = null;
        private string _LI_DEST_DIR_DESC = null;
        /// <summary>
        /// Integration value and time are strings; any numeric or time parsing happens outside this
        /// class.
        /// </summary>
        private string _LI_INTEG_VALUE = null;
        private string _FL_LI_INTEG_VALUE = null;
        private string _LI_INTEG_TIME = null;
        private string _FL_LI_INTEG_TIME = null;
        /// <summary>
        /// Integration type has a DESC partner but no FL_ partner, unlike value and time just
        /// above.
        /// </summary>
        private string _LI_INTEG_TYPE = null;
        private string _LI_INTEG_TYPE_DESC = null;
        /// <summary>
        /// LI_STATUS is a string and is unrelated to the int EditStatus and LastStatus below.
        /// Setting one never changes the others.
        /// </summary>
        private string _LI_STATUS = null;
        /// <summary>
        /// Origin and destination each have a section and a section-exit field, and every one of
        /// the four has its own FL_ partner.
        /// </summary>
        private string _LI_ORIG_SECTION = null;
        private string _FL_LI_ORIG_SECTION = null;
        private string _LI_ORIG_SECTIONEXIT = null;
        private string _FL_LI_ORIG_SECTIONEXIT = null;
        private string _LI_DEST_SECTION = null;
        private string _FL_LI_DEST_SECTION = null;
        private string _LI_DEST_SECTIONEXIT = null;
        private string _FL_LI_DEST_SECTIONEXIT = null;
        /// <summary>
        /// APP_ID, APP_ISS_ID, LITG_ID and LIVT_ID each follow the same ID, FL_ID, DESC pattern.
        /// </summary>
        private string _APP_ID = null;
        private string _FL_APP_ID = null;
        private string _APP_DESC = null;
        private string _APP_ISS_ID = null;
        private string _FL_APP_ISS_ID = null;
        private string _APP_ISS_DESC = null;
        /// <summary>
        /// The date is kept as a string with no format imposed. Whatever text is set is read back
        /// unchanged.
        /// </summary>
        private string _LID_DATE = null;
        private string _FL_LID_DATE = null;
        private string _LITG_ID = null;
        private string _FL_LITG_ID = null;
        private string _LITG_DESC = null;
        private string _LIVT_ID = null;
        private string _FL_LIVT_ID = null;
        private string _LIVT_DESC = null;
        /// <summary>
        /// LIP_ID and LIDAPP_ID have neither an FL_ partner nor a DESC field, unlike the ids above
        /// them.
        /// </summary>
        private string _LIP_ID = null;
        private string _LIDAPP_ID = null;
        /// <summary>
        /// Registration date and user have no FL_ partner and, like every other field, are only set
        /// by callers.
        /// </summary>
        private string _LI_REGDATE = null;
        private string _LI_REGUSER = null;
        /// <summary>
        /// EditStatus and LastStatus default to 0. This class gives those numbers no meaning of its
        /// own.
        /// </summary>
        private int _EditStatus = 0;
        /// <summary>
        /// LastStatus is independent of EditStatus. Assigning EditStatus does not copy the previous
        /// value here, so any before-and-after tracking has to be done by the caller.
        /// </summary>
        private int _LastStatus = 0;

        /// <summary>
        /// Each property is a plain pass-through with no trimming, validation or null handling. A
        /// value such as " 5 " is read back with its spaces.
        /// </summary>
        public string SeqId
        {
            get { return _SeqId; }
            set { _SeqId = value; }
        }
        public string ParentId
        {
            get { return _ParentId; }
            set { _ParentId = value; }
        }
        public string LI_ID
        {
            get { return _LI_ID; }
            set { _LI_ID = value; }
        }
        public string LI_ORIG_TYPE
        {
            get { return _LI_ORIG_TYPE; }
            set { _LI_ORIG_TYPE = value; }
        }
        public string LI_ORIG_ID
        {
            get { return _LI_ORIG_ID; }
            set { _LI_ORIG_ID = value; }
        }
        public string LI_ORIG_DESC
        {
            get { return _LI_ORIG_DESC; }
            set { _LI_ORIG_DESC = value; }
        }
        public string LI_ORIG_DIR
        {
            get { return _LI_ORIG_DIR; }
            set { _LI_ORIG_DIR = value; }
        }
        public string FL_LI_ORIG_DIR
        {
            get { return _FL_LI_ORIG_DIR; }
            set { _FL_LI_ORIG_DIR = value; }
        }
        public string LI_ORIG_DIR_DESC
        {
            get { return _LI_ORIG_DIR_DESC; }
            set { _LI_ORIG_DIR_DESC = value; }
        }
        public string LI_DEST_TYPE
        {
            get { return _LI_DEST_TYPE; }
            set { _LI_DEST_TYPE = value; }
        }
        public string LI_DEST_ID
        {
            get { return _LI_DEST_ID; }
            set { _LI_DEST_ID = value; }
        }
        public string LI_DEST_DESC
        {
            get { return _LI_DEST_DESC; }
            set { _LI_DEST_DESC = value; }
        }
        public string LI_DEST_DIR
        {
            get { return _LI_DEST_DIR; }
            set { _LI_DEST_DIR = value; }
        }
        public string FL_LI_DEST_DIR
        {
            get { return _FL_LI_DEST_DIR; }
            set { _FL_LI_DEST_DIR = value; }
        }
        public string LI_DEST_DIR_DESC
        {
            get { return _LI_DEST_DIR_DESC; }
            set { _LI_DEST_DIR_DESC = value; }
        }
        public string LI_INTEG_VALUE
        {
            get { return _LI_INTEG_VALUE; }
            set { _LI_INTEG_VALUE = value; }
        }
        public string FL_LI_INTEG_VALUE
        {
            get { return _FL_LI_INTEG_VALUE; }
            set { _FL_LI_INTEG_VALUE = value; }
        }
        public string LI_INTEG_TIME
        {
            get { return _LI_INTEG_TIME; }
            set { _LI_INTEG_TIME = value; }
        }
        public string FL_LI_INTEG_TIME
        {
            get { return _FL_LI_INTEG_TIME; }
            set { _FL_LI_INTEG_TIME = value; }
        }
        public string LI_INTEG_TYPE
        {
            get { return _LI_INTEG_TYPE; }
            set { _LI_INTEG_TYPE = value; }
        }
        public string LI_INTEG_TYPE_DESC
        {
            get { return _LI_INTEG_TYPE_DESC; }
            set { _LI_INTEG_TYPE_DESC = value; }
        }
        public string LI_STATUS
        {
            get { return _LI_STATUS; }
            set { _LI_STATUS = value; }
        }
        public string LI_ORIG_SECTION
        {
            get { return _LI_ORIG_SECTION; }
            set { _LI_ORIG_SECTION = value; }
        }
        public string FL_LI_ORIG_SECTION
        {
            get { return _FL_LI_ORIG_SECTION; }
            set { _FL_LI_ORIG_SECTION = value; }
        }
        public string LI_ORIG_SECTIONEXIT
        {
            get { return _LI_ORIG_SECTIONEXIT; }
            set { _LI_ORIG_SECTIONEXIT = value; }
        }
        public string FL_LI_ORIG_SECTIONEXIT
        {
            get { return _FL_LI_ORIG_SECTIONEXIT; }
            set { _FL_LI_ORIG_SECTIONEXIT = value; }
        }
        public string LI_DEST_SECTION
        {
            get { return _LI_DEST_SECTION; }
            set { _LI_DEST_SECTION = value; }
        }
        public string FL_LI_DEST_SECTION
        {
            get { return _FL_LI_DEST_SECTION; }
            set { _FL_LI_DEST_SECTION = value; }
        }
        public string LI_DEST_SECTIONEXIT
        {
            get { return _LI_DEST_SECTIONEXIT; }
            set { _LI_DEST_SECTIONEXIT = value; }
        }
        public string FL_LI_DEST_SECTIONEXIT
        {
            get { return _FL_LI_DEST_SECTIONEXIT; }
            set { _FL_LI_DEST_SECTIONEXIT = value; }
        }
        public string APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }
        public string FL_APP_ID
        {
            get { return _FL_APP_ID; }
            set { _FL_APP_ID = value; }
        }
        public string APP_DESC
        {
            get { return _APP_DESC; }
            set { _APP_DESC = value; }
        }
        public string APP_ISS_ID
        {
            get { return _APP_ISS_ID; }
            set { _APP_ISS_ID = value; }
        }
        public string FL_APP_ISS_ID
        {
            get { return _FL_APP_ISS_ID; }
            set { _FL_APP_ISS_ID = value; }
        }
        public string APP_ISS_DESC
        {
            get { return _APP_ISS_DESC; }
            set { _APP_ISS_DESC = value; }
        }
        public string LID_DATE
        {
            get { return _LID_DATE; }
            set { _LID_DATE = value; }
        }
        public string FL_LID_DATE
        {
            get { return _FL_LID_DATE; }
            set { _FL_LID_DATE = value; }
        }
        public string LITG_ID
        {
            get { return _LITG_ID; }
            set { _LITG_ID = value; }
        }
        public string FL_LITG_ID
        {
            get { return _FL_LITG_ID; }
            set { _FL_LITG_ID = value; }
        }
        public string LITG_DESC
        {
            get { return _LITG_DESC; }
            set { _LITG_DESC = value; }
        }
        public string LIVT_ID
        {
            get { return _LIVT_ID; }
            set { _LIVT_ID = value; }
        }
        public string FL_LIVT_ID
        {
            get { return _FL_LIVT_ID; }
            set { _FL_LIVT_ID = value; }
        }
        public string LIVT_DESC
        {
            get { return _LIVT_DESC; }
            set { _LIVT_DESC = value; }
        }
        public string LIP_ID
        {
            get { return _LIP_ID; }
            set { _LIP_ID = value; }
        }
        public string LIDAPP_ID
        {
            get { return _LIDAPP_ID; }
            set { _LIDAPP_ID = value; }
        }
        public string LI_REGDATE
        {
            get { return _LI_REGDATE; }
            set { _LI_REGDATE = value; }
        }
        public string LI_REGUSER
        {
            get { return _LI_REGUSER; }
            set { _LI_REGUSER = value; }
        }
        /// <summary>
        /// EditStatus and LastStatus are the only int members, so a posted value for them must
        /// convert to an int rather than arrive as free text.
        /// </summary>
        public int EditStatus
        {
            get { return _EditStatus; }
            set { _EditStatus = value; }
        }
        public int LastStatus
        {
            get { return _LastStatus; }
            set { _LastStatus = value; }
        }
    }

    /// <summary>
    /// Payload for the integration matrix screen. It carries prebuilt table markup, title handlers
    /// and the items keyed by their id.
    /// </summary>
    [Serializable()]
    public class IntegrationMatrixJSON
    {
        /// <summary>
        /// HTMLTable is the only member left null after construction; consumers must allow for
        /// that.
        /// </summary>
        private string _HTMLTable;
        /// <summary>
        /// Titles are looked up with the default string comparer, which is ordinal and
        /// case-sensitive.
        /// </summary>
        private Dictionary<string, string> _TitleEvents;
        /// <summary>
        /// Items are keyed by string, so a duplicate key on Add throws, while indexer assignment
        /// replaces the existing item.
        /// </summary>
        private Dictionary<string, IntegrationMatrixItemJSON> _IntegrationItems;

        /// <summary>
        /// The markup is stored exactly as given. Nothing in this class encodes or checks it.
        /// </summary>
        public string HTMLTable
        {
            get { return _HTMLTable; }
            set { _HTMLTable = value; }
        }

        /// <summary>
        /// The setter stores the caller's dictionary reference rather than a copy. Later changes
        /// made through either reference are seen by both.
        /// </summary>
        public Dictionary<string, string> TitleEvents
        {
            get { return _TitleEvents; }
            set { _TitleEvents = value; }
        }

        /// <summary>
        /// Replacing the dictionary drops every item added before, and the new instance is shared
        /// with whoever passed it in.
        /// </summary>
        public Dictionary<string, IntegrationMatrixItemJSON> IntegrationItems
        {
            get { return _IntegrationItems; }
            set { _IntegrationItems = value; }
        }

        /// <summary>
        /// Both dictionaries start empty so callers can add entries without null checks; the
        /// setters can still replace them with null.
        /// </summary>
        public IntegrationMatrixJSON()
        {
            // The default comparer is ordinal and case-sensitive. Keys "A1" and "a1", or "10" and
            // "010", become separate items, and only exact matches collide.
            IntegrationItems = new Dictionary<string, IntegrationMatrixItemJSON>();
            // The two dictionaries do not depend on each other, so the order of these assignments
            // has no effect.
            TitleEvents = new Dictionary<string, string>();
        }
    }
}
