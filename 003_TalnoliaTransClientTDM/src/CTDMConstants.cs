using System;
using System.Collections.Generic;

namespace Talnolia.TransClient.TDM
{
    public class CTDMConstants
    {
        /// <summary>
        /// The values below are XML element and attribute names or settings keys, so changing one
        /// breaks reading of files already written.
        /// </summary>
        public const string CONST_DNT = "dnt"; 
        public const string CONST_MULTI = "multi"; 

        /// <summary>
        /// These English texts match the resource strings for 2001 and similar errors; the
        /// localized message comes from the resources, not from here.
        /// </summary>
        public const string CONST_DRAFT_EXIST_ERROR = "Draft entry already exists in the dictionary";
        public const string CONST_DNT_EXIST_ERROR = "DNT entry already exists in  the dictionary";
        public const string CONST_PROFILE_EXIST_ERROR = "Profile already exists in the dictionary,Please choose another";
        public const string CONST_ENTRY_CANNOT_DELETE_ERROR = "Sorry! You can not delete this entry,It is being used for translation for other entry(s)";
        public const string CONST_DICTIONARY_ENTRY_EXIST_ERROR = "Dictionary entry already exists in the dictionary";

        public const string CONST_PAGE_SIZE = "PageSize";
        public const string CONST_UNSPECIFIED_ENTRY_COLOR = "UnSpecifiedEntry";
        public const string CONST_SOURCE_LCID = "SourceLCID";
        public const string CONST_GRID_COLUMNS = "GridColumns";
        public const string CONST_PASSWORD = "Password";
        public const string CONST_PROFILE_NAME = "P_Name";
        public const string CONST_PROFILE_ID = "P_Id";
        public const string CONST_PROFILE_DESCRIPTION = "P_Description";
        public const string CONST_PROFILE_DICTIDS = "P_DictIds";
        /// <summary>
        /// The D_ names must match the attribute names in the USD template and the ones
        /// CreateDEDraft writes.
        /// </summary>
        public const string CONST_DRAFT_DATETIME = "D_Datetime";
        public const string CONST_DRAFT_SRCAPP = "D_SourceApp";
        public const string CONST_DRAFT_SRCDOC = "D_SourceDoc";
        public const string CONST_DRAFT_ID = "D_Id";
        public const string CONST_DRAFT_LCID = "D_LCID";
        public const string CONST_DRAFT_ENTRY = "D_Entry";
        public const string CONST_DRAFT = "Draft";
        public const string CONST_NOT_FOUND="NFW";

        public const string CONST_ENTRY_LANG = "Lang";
        public const string CONST_ENTRY_LCID = "LCID";
        public const string CONST_ENTRY_POS = "POS";
        /// <summary>
        /// ID is shared by CONST_ENTRY_ID and CONST_MEANING_ID; both name the same attribute text.
        /// </summary>
        public const string CONST_ENTRY_ID = "ID";
        public const string CONST_ENTRY_WSD_VER = "WSDVer";
        public const string CONST_ENTRY_TYPE = "Type";

        public const string CONST_ENTRY_LEVEL = "Level";
        public const string CONST_ENTRY_STATUS = "Status";
        public const string CONST_ENTRY_GENDER = "Gender";
        public const string CONST_ENTRY_DNT = "Entry";
        public const string CONST_MEANINGS_ACTIVE = "Active";
        public const string CONST_MEANING_ID = "ID";

        /// <summary>
        /// These are the parameter names the paging transform expects.
        /// </summary>
        public const string CONST_REC_PER_PAGE = "recordsPerPage";
        public const string CONST_PAGE_NO = "pageNumber";
        public const string CONST_HEADER_MODIFIED_DATE = "ModifiedDate";
        public const string CONST_GUI_ALL = "All";
        
        public const string CONST_NEW_ENTRY_MODE = "Mode";
        public const string CONST_TARGET_MAP_ID = "MapID";
        public const string CONST_OLD_MAP_ID = "PMapId";
        public const string CONST_SOURCEMAP_ID = "Source";
        public const string CONST_TARGETMAP_ID = "Target";
        
        
    }

    /// <summary>
    /// What DeleteTranslationTerm may do with a target, as CheckTargetEntryForDeletion finds it
    /// (0 means it may not be deleted). Only a target that no other source maps to and that maps
    /// to nothing itself has its entry deleted with the mapping.
    /// </summary>
    public enum DelMode
    {
        UpdateTargetEntry = 1,
        DeleteTargetEntryAndUpdateSource = 2,
        DeleteMapping = 3,
        DeleteMapAndTargetEntry = 4,
        DeleteTargetEntry = DeleteMapAndTargetEntry
    }

    /// <summary>
    /// The Mode attribute of a NewEntries/Target element (0 means no change, any other value
    /// creates the target).
    /// </summary>
    public enum Mode
    {
        RemapTargetEntry = 1,
        UpdateExistingTargetEntry = 2,
        DeleteTargetEntry = 3,
        CreateTargetEntry = 4
    }

    /// <summary>Where AddMap appends a map: to the source's Map or to the language's Mapping.</summary>
    public enum SourceTargetMap
    {
        CreateDictionaryEntry = 1,
        CreateTranslationTerm = 2
    }

    /// <summary>Which kind of entry AddEntry adds.</summary>
    public enum CheckDictEntry
    {
        Source = 1,
        Target = 2
    }

    /// <summary>Error numbers of CTransClientTDMEx, which are also its resource keys.</summary>
    public enum CTransClientTDMExceptionType
    {
        I18N_EX_3001 = 3001,
        I18N_EX_3002 = 3002
    }

    public class TDMConstants
    {
        /// <summary>The file numbers CTDMFileHandler.SaveFile takes.</summary>
        public class MergeType
        {
            public const int FULL = 2;
        }
    }
}
