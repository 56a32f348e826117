/*
 * Builds an in-memory DataSet of sample dictionary data, which the rest of the program reads
 * through the public _dsInfo field. The constructor describes the columns of two tables and turns
 * each column array into a table whose named key column becomes an auto-incrementing primary key.
 * It then fills both tables with fixed rows, places them in the DataSet and accepts the changes.
 * Rows go in through drwAddRow, which replaces the caller's key value with the one the table
 * generates, so each table must be built before any row is added to it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DictionaryManager
{
    public class CDictData
    {
        /// <summary>
        /// Holds the Definition table at index 0 and the Dictionary table at index 1, in the order
        /// AddRange receives them; it is only assigned near the end of the constructor.
        /// </summary>
        public DataSet _dsInfo;

        public CDictData()
        {
            #region dataColumn
            // Each entry gives the column name, caption, type name and read-only flag. The array
            // order fixes the position of every value in the object arrays passed to drwAddRow, so
            // a Dictionary row needs eleven values in exactly this order. DefinitionId is shown
            // with the caption Definition and is the only column here not marked read-only.
            DataColumn[] dclDict = 
			{
				dclBuildDataColumn("DictId", "DictId", "System.Int64", true), //auto-increment ID
				dclBuildDataColumn("English", "English", "System.String", true),
				dclBuildDataColumn("Part of Speech", "Part of Speech", "System.String", true),
				dclBuildDataColumn("DefinitionId", "Definition", "System.Int64", false),
				dclBuildDataColumn("Dictionary Type", "Dictionary Type", "System.String", true),
				dclBuildDataColumn("Confidence(%)", "Confidence(%)", "System.Int64", true),
				dclBuildDataColumn("Status", "Status", "System.String", true),
				dclBuildDataColumn("French", "French", "System.String", true),
				dclBuildDataColumn("Italian", "Italian", "System.String", true),
				dclBuildDataColumn("German", "German", "System.String", true),
				dclBuildDataColumn("Spanish", "Spanish", "System.String", true)
			};

            // Captions differ from names here, so code that displays Caption shows MeaningId and
            // MeaningName while lookups must use DefinitionId and DefinitionName. This key is
            // Int32 while the Dictionary table's DefinitionId is Int64, and no DataRelation links
            // the two tables, so matching values between them is not enforced.
            DataColumn[] dclMeaning = 
			{
				dclBuildDataColumn("DefinitionId", "MeaningId", "System.Int32", false),
				dclBuildDataColumn("DefinitionName", "MeaningName", "System.String", false),
				dclBuildDataColumn("DictId", "DictId", "System.Int32", true)
			};
            #endregion

            #region dataTable
            // Naming the key column makes tblBuildTable turn it into an auto-incrementing primary
            // key starting at 1; the name must match a column in the array, or the table silently
            // gets no key.
            DataTable tblMeaning = tblBuildTable("Definition", dclMeaning, "DefinitionId");
            DataTable tblDict = tblBuildTable("Dictionary", dclDict, "DictId");
            #endregion

            #region add row to table Definition
            // drwAddRow overwrites the first value in each array with the generated key, so 1, 2
            // and 3 here only restate that sequence; the third value, DictId, is stored as given.
            drwAddRow(tblMeaning, new object[] { 1, "M1", 1 });
            drwAddRow(tblMeaning, new object[] { 2, "M2", 2 });
            drwAddRow(tblMeaning, new object[] { 3, "M3", 1 });
            #endregion

            #region add row to table Dictionary
            // Each row is eleven values in dclDict order. The leading ID is replaced by the
            // generated key, which with seed 1 and step 1 is 1 for the first row, 2 for the second
            // and so on. It matches the literal numbers only because rows are added in this order.
            // The fourth value is a DefinitionId (1 or 2) taken from the Definition rows above.
            drwAddRow(tblDict, new object[] { 1, "E1", "Noun", 1, "USD", 45, "Coded", "FT1", "IT1", "GT1", "ST1" });
            drwAddRow(tblDict, new object[] { 2, "E1", "Noun", 2, "CSD", 54, "Error", "FT2", "IT2", "GT2", "ST2" });
            drwAddRow(tblDict, new object[] { 3, "E1", "Noun", 1, "USD", 51, "Not Coded", "FT3", "IT3", "GT3", "ST3" });
            drwAddRow(tblDict, new object[] { 4, "E2", "Adjective", 2, "DSD1", 43, "Error", "FT4", "IT4", "GT4", "ST4" });
            drwAddRow(tblDict, new object[] { 5, "E2", "Adjective", 2, "USD", 52, "Coded", "FT5", "IT5", "GT5", "ST5" });
            drwAddRow(tblDict, new object[] { 6, "E2", "Adjective", 2, "CSD", 67, "Not Coded", "FT6", "IT6", "GT6", "ST6" });
            drwAddRow(tblDict, new object[] { 7, "E7", "Acronym", 2, "USD", 65, "Coded", "FT7", "IT7", "GT7", "ST7" });
            drwAddRow(tblDict, new object[] { 8, "E8", "Noun", 1, "CSD", 76, "Error", "FT8", "IT8", "GT8", "ST8" });
            drwAddRow(tblDict, new object[] { 9, "E9", "Verb", 2, "USD", 87, "Not Coded", "FT9", "IT9", "GT9", "ST9" });
            drwAddRow(tblDict, new object[] { 10, "E10", "Adverb", 2, "CSD", 69, "Not Coded", "FT10", "IT10", "GT10", "ST10" });
            drwAddRow(tblDict, new object[] { 11, "E11", "Adjective", 1, "USD", 90, "Coded", "FT11", "IT11", "GT11", "ST11" });
            drwAddRow(tblDict, new object[] { 12, "E12", "Verb", 2, "DSD1", 67, "Error", "FT12", "IT12", "GT12", "ST12" });
            drwAddRow(tblDict, new object[] { 13, "E13", "Noun", 2, "USD", 90, "Coded", "FT13", "IT13", "GT13", "ST13" });
            drwAddRow(tblDict, new object[] { 14, "E14", "Verb", 1, "CSD", 100, "Error", "FT14", "IT14", "GT14", "ST14" });
            drwAddRow(tblDict, new object[] { 15, "E15", "Verb", 2, "USD", 99, "Not Coded", "FT15", "IT15", "GT15", "ST15" });
            drwAddRow(tblDict, new object[] { 16, "E16", "Noun", 2, "DSD1", 52, "Error", "FT16", "IT16", "GT16", "ST16" });
            drwAddRow(tblDict, new object[] { 17, "E17", "Noun", 2, "USD", 65, "Not Coded", "FT17", "IT17", "GT17", "ST17" });
            drwAddRow(tblDict, new object[] { 18, "E18", "Noun", 1, "USD", 66, "Coded", "FT18", "IT18", "GT18", "ST18" });
            drwAddRow(tblDict, new object[] { 19, "E19", "Noun", 2, "DSD1", 67, "Error", "FT19", "IT19", "GT19", "ST19" });
            drwAddRow(tblDict, new object[] { 20, "E20", "Noun", 2, "USD", 68, "Not Coded", "FT20", "IT20", "GT20", "ST20" });
            drwAddRow(tblDict, new object[] { 21, "E21", "Adjective", 1, "CSD", 63, "Error", "FT21", "IT21", "GT21", "ST21" });
            drwAddRow(tblDict, new object[] { 22, "E22", "Verb", 2, "DSD1", 72, "Coded", "FT22", "IT22", "GT22", "ST22" });
            drwAddRow(tblDict, new object[] { 23, "E23", "Noun", 2, "USD", 55, "Not Coded", "FT23", "IT23", "GT23", "ST23" });
            drwAddRow(tblDict, new object[] { 24, "E24", "Verb", 1, "CSD", 65, "Error", "FT24", "IT24", "GT24", "ST24" });
            drwAddRow(tblDict, new object[] { 25, "E25", "Verb", 2, "DSD1", 67, "Coded", "FT25", "IT25", "GT25", "ST25" });
            drwAddRow(tblDict, new object[] { 26, "E26", "Noun", 2, "CSD", 86, "Not Coded", "FT26", "IT26", "GT26", "ST26" });
            drwAddRow(tblDict, new object[] { 27, "E27", "Noun", 2, "USD", 85, "Coded", "FT27", "IT27", "GT27", "ST27" });
            drwAddRow(tblDict, new object[] { 28, "E28", "Noun", 1, "USD", 95, "Not Coded", "FT28", "IT28", "GT28", "ST28" });
            drwAddRow(tblDict, new object[] { 29, "E29", "Noun", 2, "USD", 91, "Coded", "FT29", "IT29", "GT29", "ST29" });
            drwAddRow(tblDict, new object[] { 30, "E30", "Noun", 2, "DSD1", 65, "Error", "FT30", "IT30", "GT30", "ST30" });
            drwAddRow(tblDict, new object[] { 31, "E31", "Adjective", 1, "USD", 89, "Coded", "FT31", "IT31", "GT31", "ST31" });
            drwAddRow(tblDict, new object[] { 32, "E32", "Verb", 2, "USD", 79, "Not Coded", "FT32", "IT32", "GT32", "ST32" });
            drwAddRow(tblDict, new object[] { 33, "E33", "Noun", 2, "CSD", 90, "Error", "FT33", "IT33", "GT33", "ST33" });
            drwAddRow(tblDict, new object[] { 34, "E34", "Verb", 1, "USD", 91, "Not Coded", "FT34", "IT34", "GT34", "ST34" });
            drwAddRow(tblDict, new object[] { 35, "E35", "Verb", 2, "CSD", 98, "Coded", "FT35", "IT35", "GT35", "ST35" });
            drwAddRow(tblDict, new object[] { 36, "E36", "Noun", 2, "USD", 99, "Error", "FT36", "IT36", "GT36", "ST36" });
            drwAddRow(tblDict, new object[] { 37, "E37", "Noun", 2, "DSD1", 78, "Coded", "FT37", "IT37", "GT37", "ST37" });
            drwAddRow(tblDict, new object[] { 38, "E38", "Noun", 1, "USD", 79, "Not Coded", "FT38", "IT38", "GT38", "ST38" });
            drwAddRow(tblDict, new object[] { 39, "E39", "Noun", 2, "USD", 98, "Error", "FT39", "IT39", "GT39", "ST39" });
            drwAddRow(tblDict, new object[] { 40, "E40", "Noun", 2, "CSD", 99, "Not Coded", "FT40", "IT40", "GT40", "ST40" });
            drwAddRow(tblDict, new object[] { 41, "E41", "Adjective", 1, "DSD1", 76, "Error", "FT41", "IT41", "GT41", "ST41" });
            drwAddRow(tblDict, new object[] { 42, "E42", "Verb", 2, "USD", 67, "Coded", "FT42", "IT42", "GT42", "ST42" });
            drwAddRow(tblDict, new object[] { 43, "E43", "Noun", 2, "CSD", 76, "Not Coded", "FT43", "IT43", "GT43", "ST43" });
            drwAddRow(tblDict, new object[] { 44, "E44", "Verb", 1, "USD", 78, "Coded", "FT44", "IT44", "GT44", "ST44" });
            drwAddRow(tblDict, new object[] { 45, "E45", "Verb", 2, "DSD1", 77, "Not Coded", "FT45", "IT45", "GT45", "ST45" });
            drwAddRow(tblDict, new object[] { 46, "E46", "Noun", 2, "USD", 55, "Error", "FT46", "IT46", "GT46", "ST46" });
            drwAddRow(tblDict, new object[] { 47, "E47", "Noun", 2, "CSD", 54, "Coded", "FT47", "IT47", "GT47", "ST47" });
            drwAddRow(tblDict, new object[] { 48, "E48", "Noun", 1, "USD", 54, "Not Coded", "FT48", "IT48", "GT48", "ST48" });
            drwAddRow(tblDict, new object[] { 49, "E49", "Noun", 2, "DSD1", 53, "Coded", "FT49", "IT49", "GT49", "ST49" });
            drwAddRow(tblDict, new object[] { 50, "E50", "Noun", 2, "CSD", 54, "Not Coded", "FT50", "IT50", "GT50", "ST50" });
            drwAddRow(tblDict, new object[] { 51, "E51", "Adjective", 1, "USD", 55, "Error", "FT51", "IT51", "GT51", "ST51" });
            drwAddRow(tblDict, new object[] { 52, "E52", "Verb", 2, "CSD", 54, "Coded", "FT52", "IT52", "GT52", "ST52" });
            drwAddRow(tblDict, new object[] { 53, "E53", "Noun", 2, "DSD1", 63, "Not Coded", "FT53", "IT53", "GT53", "ST53" });
            drwAddRow(tblDict, new object[] { 54, "E54", "Verb", 1, "USD", 74, "Error", "FT54", "IT54", "GT54", "ST54" });
            drwAddRow(tblDict, new object[] { 55, "E55", "Verb", 2, "CSD", 65, "Coded", "FT55", "IT55", "GT55", "ST55" });
            drwAddRow(tblDict, new object[] { 56, "E56", "Noun", 2, "USD", 66, "Not Coded", "FT56", "IT56", "GT56", "ST56" });
            drwAddRow(tblDict, new object[] { 57, "E57", "Noun", 2, "USD", 76, "Error", "FT57", "IT57", "GT57", "ST57" });
            drwAddRow(tblDict, new object[] { 58, "E58", "Noun", 1, "DSD1", 77, "Coded", "FT58", "IT58", "GT58", "ST58" });
            drwAddRow(tblDict, new object[] { 59, "E59", "Noun", 2, "CSD", 78, "Not Coded", "FT59", "IT59", "GT59", "ST59" });
            drwAddRow(tblDict, new object[] { 60, "E60", "Noun", 2, "USD", 79, "Error", "FT60", "IT60", "GT60", "ST60" });
            #endregion

            // The tables exist before the DataSet does, so they are attached with AddRange; dsInfo
            // becomes the DataSet name, which for example is the root element when the set is
            // written as XML.
            _dsInfo = new DataSet("dsInfo");
            _dsInfo.Tables.AddRange(new DataTable[] { tblMeaning, tblDict });
            // Moves every seeded row from Added to Unchanged, so GetChanges or HasChanges
            // afterwards report only edits made after construction.
            _dsInfo.AcceptChanges();
        }

        /// <summary>
        /// Resolves the column type from its name with Type.GetType, which finds core types such as
        /// System.Int64 without an assembly name. An unknown name makes it return null instead of a
        /// column, so a misspelt type leaves a null entry in the caller's column array.
        /// </summary>
        private DataColumn dclBuildDataColumn(string strName, string strCaption, string strType, bool blnReadOnly)
        {
            Type type = Type.GetType(strType);
            if (type == null)
                return null;

            DataColumn dcl = new DataColumn(strName, type);
            dcl.ReadOnly = blnReadOnly;
            dcl.Caption = strCaption;

            return dcl;
        }// end dclBuildDataColumn

        /// <summary>
        /// Adds the columns, then, when strIndex is non-empty, makes that column NOT NULL, unique
        /// and auto-incrementing from 1 in steps of 1, and sets it as the sole primary key. If
        /// strIndex names no column, the indexer yields null and the first property set throws. The
        /// empty catch swallows that or any other exception in the block, and the table is returned
        /// without a key, as it is for an empty strIndex.
        /// </summary>
        private DataTable tblBuildTable(string strTableName, DataColumn[] dclA, string strIndex)
        {
            // Instantiate the new DataTable.  
            DataTable tbl = new DataTable(strTableName);

            // Add columns.  
            tbl.Columns.AddRange(dclA);

            if (strIndex.Length > 0)
            {
                try
                {
                    DataColumn dcl = tbl.Columns[strIndex];
                    dcl.AllowDBNull = false;  //NOT NULL
                    dcl.Unique = true;        //Unique
                    dcl.AutoIncrement = true; //Autoincrement
                    dcl.AutoIncrementSeed = 1;
                    dcl.AutoIncrementStep = 1;

                    DataColumn[] dclA1 = { dcl };
                    tbl.PrimaryKey = dclA1;
                }
                catch
                { }
            }

            return tbl;
        }// end tblBuildTable 

        /// <summary>
        /// Creates a row, copies the caller's values in column order via ItemArray and adds it to
        /// the table. When the first primary-key column auto-increments, the caller's value at that
        /// column's position is replaced by the value NewRow already generated, so keys follow the
        /// table's own sequence rather than the caller's numbers. The caller's array is changed in
        /// place.
        /// </summary>
        private DataRow drwAddRow(DataTable tblTable, object[] objA)
        {
            // add new row
            DataRow drw = tblTable.NewRow();

            //if autonumber added then
            if (tblTable.PrimaryKey != null)
            {
                //if primary key is autonumber then
                if (tblTable.PrimaryKey[0].AutoIncrement == true)
                {
                    // Finds the key's position by name, so the key need not be the first column;
                    // for Dictionary, DictId is at index 0, and objA[0] takes the new row's
                    // generated value, such as 1 for the first row.
                    int intIndex = tblTable.Columns.IndexOf(tblTable.PrimaryKey[0].ColumnName);
                    objA[intIndex] = drw.ItemArray[intIndex];
                }//end
            }//end

            //assing new values to the row
            drw.ItemArray = objA;

            //add row to the table
            tblTable.Rows.Add(drw);

            // Returns the added row so a caller can read its generated key and other stored
            // values.
            return drw;

        }// end drwAddRow
    }
}
