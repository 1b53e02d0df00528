/*
 * Reads a provider's point-of-sale fee and sales-limit columns from PROVIDERS, dividing each
 * stored value by 100, and Update writes them back multiplied by 100. When all seven values come
 * back as zero, or the load throws, the values are replaced by DEALER settings from GetDefaultData
 * and HASDEFAULTDATA is set to true. Update writes whatever the fields hold at that moment,
 * defaults included. Calling GetDefaultData directly refills the values but leaves HASDEFAULTDATA
 * as it was.
 */
#region Usings

using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using System;
using System.Data;
using CYREVIA.Mercury.Library.DataBase;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// A dealer's terminal fees and sales limits; values are stored in the database multiplied by
    /// 100 and held here divided by 100.
    /// </summary>
    public class Dealer
    {
        /// <summary>
        /// The constructor reads these seven columns by name from the returned row, so any column
        /// renamed here must be renamed in those lookups as well.
        /// </summary>
        private const string SELECT_PROVIDERS = "SELECT PRV_POSADMINTAX, PRV_POSCOMISSION, PRV_POSLIMITSALESPOS, PRV_POSLIMITSALESNEG, PRV_POSLIMITTOTALSALESPOS, PRV_POSLIMITTOTALSALESNEG,PRV_POSLIMITSALESPERDAY FROM PROVIDERS WHERE PRV_ID = >>PRV_ID";

        public decimal PRV_POSADMINTAX;
        public decimal PRV_POSCOMISSION;
        public decimal PRV_POSLIMITSALESPOS;
        public decimal PRV_POSLIMITSALESNEG;
        public decimal PRV_POSLIMITTOTALSALESPOS;
        public decimal PRV_POSLIMITTOTALSALESNEG;
        public decimal PRV_POSLIMITSALESPERDAY;
        /// <summary>
        /// True when the values came from settings rather than the provider row; only the id
        /// constructor sets it.
        /// </summary>
        public bool HASDEFAULTDATA;

        /// <summary>
        /// Leaves every value at 0 and HASDEFAULTDATA false, with no database access.
        /// </summary>
        public Dealer() { }

        public Dealer(decimal PRV_ID)
        {
            try
            {
                SelectCommand select = new SelectCommand(SELECT_PROVIDERS);
                select.Fields.Add("PRV_ID", PRV_ID);

                // Any exception from this query or from the column reads and conversions below is
                // caught at the end of the constructor and leads to defaults.
                DataRow row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // Each column is divided by 100, so a stored 250 becomes 2.5; a database null
                // becomes 0.
                this.PRV_POSADMINTAX = (row["prv_posadmintax"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_posadmintax"]) / 100;
                this.PRV_POSCOMISSION = (row["prv_poscomission"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poscomission"]) / 100;
                this.PRV_POSLIMITSALESPOS = (row["prv_poslimitsalespos"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poslimitsalespos"]) / 100;
                this.PRV_POSLIMITSALESNEG = (row["prv_poslimitsalesneg"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poslimitsalesneg"]) / 100;
                this.PRV_POSLIMITTOTALSALESPOS = (row["prv_poslimittotalsalespos"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poslimittotalsalespos"]) / 100;
                this.PRV_POSLIMITTOTALSALESNEG = (row["prv_poslimittotalsalesneg"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poslimittotalsalesneg"]) / 100;
                this.PRV_POSLIMITSALESPERDAY = (row["prv_poslimitsalesperday"] == System.DBNull.Value) ? 0 : Convert.ToDecimal(row["prv_poslimitsalesperday"]) / 100;
                // Assumes the dealer's own values until the checks below switch to defaults.
                HASDEFAULTDATA = false;

                // Verifica se não retornou nenhum valor, mantem o padrão.
                if (this.PRV_POSADMINTAX == 0 &&
                    this.PRV_POSCOMISSION == 0 && 
                    this.PRV_POSLIMITSALESPOS == 0 && 
                    this.PRV_POSLIMITSALESNEG == 0 &&
                    this.PRV_POSLIMITTOTALSALESNEG == 0 && 
                    this.PRV_POSLIMITTOTALSALESPOS == 0 && 
                    this.PRV_POSLIMITSALESPERDAY == 0)
                {
                    // A zero setup cannot be kept: a row with all seven columns null or 0 reads as
                    // all zeros and gets defaults. A row holding only a commission of 150 keeps
                    // 1.5 and zeros elsewhere.
                    GetDefaultData();
                    HASDEFAULTDATA = true;
                }
                    
            }
            catch
            {
                // If GetDefaultData throws here too, its exception leaves the constructor.
                GetDefaultData();
                HASDEFAULTDATA = true;
            }
        }

        /// <summary>
        /// Buscas as informações padrões no banco de dados
        /// </summary>
        public void GetDefaultData()
        {
            // Pega a SP que armazena os dados padrões
            try
            {
                // Defaults come from settings under the DEALER group and use the same
                // divide-by-100 scale as the provider columns.
                this.PRV_POSADMINTAX = Convert.ToDecimal(Settings.ReturnSPValue("POSADMINTAX", "DEALER")) / 100;
                // Each setting must convert to a decimal; a failure in any one of them ends in the
                // catch below.
                this.PRV_POSCOMISSION = Convert.ToDecimal(Settings.ReturnSPValue("POSCOMISSION", "DEALER")) / 100;
                this.PRV_POSLIMITSALESPOS = Convert.ToDecimal(Settings.ReturnSPValue("POSSALESPOS", "DEALER")) / 100;
                this.PRV_POSLIMITSALESNEG = Convert.ToDecimal(Settings.ReturnSPValue("POSSALESNEG", "DEALER")) / 100;
                this.PRV_POSLIMITTOTALSALESPOS = Convert.ToDecimal(Settings.ReturnSPValue("POSTOTALSALESPOS", "DEALER")) / 100;
                this.PRV_POSLIMITTOTALSALESNEG = Convert.ToDecimal(Settings.ReturnSPValue("POSTOTALSALESNEG", "DEALER")) / 100;
                this.PRV_POSLIMITSALESPERDAY = Convert.ToDecimal(Settings.ReturnSPValue("POSLIMITSALESPERDAY", "DEALER")) / 100;
            }
            catch
            {
                // No inner exception is attached, so every failing setting yields this same
                // message.
                throw new Exception("Erro ao retornar os dados padrões. Verifique os parâmetros no banco de dados");
            }
        }

        /// <summary>
        /// The provider id is passed in because the object does not store it. An id that matches no
        /// row changes nothing.
        /// </summary>
        public void Update(decimal PRV_ID)
        {
            try
            {
                // All seven columns are always written, so a partly loaded or default object
                // overwrites every stored value.
                UpdateCommand command = new UpdateCommand("providers");
                // Multiplying by 100 restores the stored scale, so 2.5 is written as 250; defaults
                // loaded into the object are also written if Update is called.
                command.Fields.Add("prv_posadmintax", this.PRV_POSADMINTAX * 100, ItemType.Numeric);
                command.Fields.Add("prv_poscomission", this.PRV_POSCOMISSION * 100, ItemType.Numeric);
                command.Fields.Add("prv_poslimitsalespos", this.PRV_POSLIMITSALESPOS * 100, ItemType.Numeric);
                command.Fields.Add("prv_poslimitsalesneg", this.PRV_POSLIMITSALESNEG * 100, ItemType.Numeric);
                command.Fields.Add("prv_poslimittotalsalesneg", this.PRV_POSLIMITTOTALSALESNEG * 100, ItemType.Numeric);
                command.Fields.Add("prv_poslimittotalsalespos", this.PRV_POSLIMITTOTALSALESPOS * 100, ItemType.Numeric);
                command.Fields.Add("prv_poslimitsalesperday", this.PRV_POSLIMITSALESPERDAY * 100, ItemType.Numeric);
                command.Condition = " WHERE PRV_ID = <<PRV_ID";
                command.Conditions.Add("PRV_ID", PRV_ID);
                command.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original error is passed as the inner exception.
                throw new CYREVIAException("Erro ao atualizar os dados do credenciado", ex);
            }
        }
    }
}
