using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using M3XmlDataManager;

namespace M3PailletteForms
{
    /// <summary>
    /// Classe gérant les données définissant une paillette.
    /// </summary>
    public class PailletteData
    {
        /// <summary>
        /// Each member pairs a value with a record field name and a null state. The field names
        /// given in the constructor are the base names that ChangeFieldNames and DeleteData rely
        /// on.
        /// </summary>
        private StringData m_FixingPath;
        private StringData m_Type;
        private DoubleData m_Dimension;
        private IntegerData m_Color;
        private DoubleData m_Outdent;
        private BooleanData m_IsEccentric;

        #region Definition des accesseurs
        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'StringData' associé au chemin de fichier utilisé.
        /// </summary>
        public StringData FixingPathData
        { get { return m_FixingPath; } set { m_FixingPath = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'StringData' associé au type de paillette.
        /// </summary>
        public StringData TypeData
        { get { return m_Type; } set { m_Type = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'DoubleData' associé à la dimension de la paillette.
        /// </summary>
        public DoubleData DimensionData
        { get { return m_Dimension; } set { m_Dimension = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'IntegerData' associé à la couleur de la paillette.
        /// </summary>
        public IntegerData ColorData
        { get { return m_Color; } set { m_Color = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'DoubleData' associé à la valeur de l'outdent de la paillette.
        /// </summary>
        public DoubleData OutdentData
        { get { return m_Outdent; } set { m_Outdent = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier l'objet 'BooleanData' associé à la valeur de l'excentricité de la paillette.
        /// </summary>
        public BooleanData IsEccentricPaillettesData
        { get { return m_IsEccentric; } set { m_IsEccentric = value; } }
        #endregion

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public PailletteData()
        {
            // These base names must stay identical to the literals in ChangeFieldNames and
            // DeleteData. Otherwise load, save and delete would address different fields.
            m_FixingPath = new StringData("PathFixing");
            m_Type = new StringData("PaillType");
            m_Dimension = new DoubleData("PaillSize");
            m_Color = new IntegerData("PaillColor");
            m_Outdent= new DoubleData("PaillOutdent");
            m_IsEccentric = new BooleanData("Eccentric");
        }

        /// <summary>
        /// Constructeur par copie depuis la classe 'PailletteData'.
        /// </summary>
        /// <param name="pailletteDataToCopy">Objet 'PailletteData' source.</param>
        public PailletteData(PailletteData pailletteDataToCopy)
            : this()
        {
            // The call to this() builds the data objects first, so Copy has targets to write into.
            this.Copy(pailletteDataToCopy);
        }

        /// <summary>
        /// Réinitialisation de toutes les instances des objets 'Data' vers les valeurs par défaut.
        /// </summary>
        public void InitToDefault()
        {
            m_FixingPath.InitToDefault();
            m_Type.InitToDefault();
            m_Dimension.InitToDefault();
            m_Color.InitToDefault();
            m_Outdent.InitToDefault();
            m_IsEccentric.InitToDefault();
        }

        /// <summary>
        /// Mise à jour des objets 'Data' depuis une instance de type 'PailletteData' passée en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'PailletteData' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool Copy(PailletteData sourceData)
        {
            bool bResult = true;

            try
            {
                // The &= operator keeps running the remaining copies after one returns false, but
                // the overall result becomes false.
                bResult &= m_FixingPath.Copy(sourceData.FixingPathData);
                bResult &= m_Type.Copy(sourceData.TypeData);
                bResult &= m_Dimension.Copy(sourceData.DimensionData);
                bResult &= m_Color.Copy(sourceData.ColorData);
                bResult &= m_Outdent.Copy(sourceData.OutdentData);
                bResult &= m_IsEccentric.Copy(sourceData.IsEccentricPaillettesData);
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Mise à jour des 'Value' contenues dans les objets 'Data' depuis une instance de type 'PailletteData' passée en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'PailletteData' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool CopyValues(PailletteData sourceData)
        {
            bool bResult = true;

            try
            {
                // Only the values are transferred. The field names and IsNull flags of the targets
                // stay as they were.
                m_FixingPath.CurrentValue = sourceData.FixingPathData.CurrentValue;
                m_Type.CurrentValue = sourceData.TypeData.CurrentValue;
                m_Dimension.CurrentValue = sourceData.DimensionData.CurrentValue;
                m_Color.CurrentValue = sourceData.ColorData.CurrentValue;
                m_Outdent.CurrentValue = sourceData.OutdentData.CurrentValue;
                m_IsEccentric.CurrentValue = sourceData.IsEccentricPaillettesData.CurrentValue;
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Mise à jour des 'IsNull' contenues dans les objets 'Data' depuis une instance de type 'PailletteData' passée en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'PailletteData' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool CopyIsNullValues(PailletteData sourceData)
        {
            bool bResult = true;

            try
            {
                // This is the counterpart of CopyValues. It copies only the null flags and leaves
                // the values unchanged.
                m_FixingPath.IsNull = sourceData.FixingPathData.IsNull;
                m_Type.IsNull = sourceData.TypeData.IsNull;
                m_Dimension.IsNull = sourceData.DimensionData.IsNull;
                m_Color.IsNull = sourceData.ColorData.IsNull;
                m_Outdent.IsNull = sourceData.OutdentData.IsNull;
                m_IsEccentric.IsNull = sourceData.IsEccentricPaillettesData.IsNull;
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Mise à jour des valeurs des objets 'Data' depuis un objet de type 'Paillette' passé en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'Paillette' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool Copy(Paillette sourceData)
        {
            bool bResult = true;

            try
            {
                // Writing CurrentValue may change each object's IsNull state, depending on the
                // data classes.
                m_FixingPath.CurrentValue = sourceData.FixingPath;
                m_Type.CurrentValue = sourceData.TypeValue;
                m_Dimension.CurrentValue = sourceData.Dimension;
                m_Color.CurrentValue = sourceData.Color;
                m_Outdent.CurrentValue = sourceData.Outdent;
                m_IsEccentric.CurrentValue = sourceData.Eccentric;
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Chargement des données pour une paillette associée à un objet 'XmlRecord' passé en paramètre et un indice (augmente les performances de recherche).
        /// </summary>
        /// <param name="index">Indice dans le groupe.</param>
        /// <param name="dataRecord">'XmlRecord' contenant les données à charger (groupe).</param>
        /// <returns>
        /// true si le chargement a réussi, false en cas d'échec.
        /// </returns>
        public bool LoadData(int index, XmlRecord dataRecord)
        {
            bool bResult = true;

            try
            {
                // Adapter les noms de champs
                ChangeFieldNames(index, true);

                // The names now carry the index suffix, so index 2 reads "PaillSize2", for
                // example. The finally block restores the base names even if a load throws, which
                // keeps later calls from stacking suffixes.
                m_FixingPath.LoadData(dataRecord);
                m_Type.LoadData(dataRecord);
                m_Dimension.LoadData(dataRecord);
                m_Color.LoadData(dataRecord);
                m_Outdent.LoadData(dataRecord);
                m_IsEccentric.LoadData(dataRecord);
            }
            catch (System.Exception) { bResult = false; }
            finally
            {
                // Rétablir les noms de champs
                ChangeFieldNames(index, false);
            }

            return bResult;
        }

        /// <summary>
        /// Chargement des valeurs par défaut depuis un objet 'XmlRecord'.
        /// </summary>
        /// <param name="defaultDataRecord">XmlRecord de valeurs par défaut.</param>
        /// <returns>
        /// true si le chargement a réussi, false en cas d'échec.
        /// </returns>
        public bool LoadDefaultData(XmlRecord defaultDataRecord)
        {
            bool bResult = true;

            try
            {
                // Default records use the unsuffixed base names, so ChangeFieldNames is not called
                // here.
                m_FixingPath.LoadData(defaultDataRecord);
                m_Type.LoadData(defaultDataRecord);
                m_Dimension.LoadData(defaultDataRecord);
                m_Color.LoadData(defaultDataRecord);
                m_Outdent.LoadData(defaultDataRecord);
                m_IsEccentric.LoadData(defaultDataRecord);
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Sauvegarde des données pour une paillette dans un objet 'XmlRecord' passé en paramètre et un indice (augmente les performances de recherche).
        /// </summary>
        /// <param name="index">Indice dans le groupe.</param>
        /// <param name="dataRecord">'XmlRecord' recevant les données à sauvegarder (groupe).</param>
        /// <returns>
        /// true si la sauvegarde a réussi, false en cas d'échec.
        /// </returns>
        public bool SaveData(int index, XmlRecord dataRecord)
        {
            bool bResult = true;

            try
            {
                // Adapter les noms de champs
                ChangeFieldNames(index, true);

                // Writes use the same suffixed names as LoadData, so data saved at index n is read
                // back only at index n.
                m_FixingPath.SaveData(dataRecord);
                m_Type.SaveData(dataRecord);
                m_Dimension.SaveData(dataRecord);
                m_Color.SaveData(dataRecord);
                m_Outdent.SaveData(dataRecord);
                m_IsEccentric.SaveData(dataRecord);
            }
            catch (System.Exception) { bResult = false; }
            finally
            {
                // Rétablir les noms de champs
                ChangeFieldNames(index, false);
            }

            return bResult;
        }

        /// <summary>
        /// Suppression des données pour une paillette dans un objet 'XmlRecord' passé en paramètre et un indice.
        /// </summary>
        /// <param name="delIndex">Indice dans le groupe.</param>
        /// <param name="dataRecord">'XmlRecord' recevant les données à supprimer (groupe).</param>
        /// <returns>
        /// true si la suppression a réussi, false en cas d'échec.
        /// </returns>
        public static bool DeleteData(int delIndex, XmlRecord dataRecord)
        {
            bool bResult = true;

            try
            {
                // The names are built from the same base strings plus the index, so they match the
                // fields written by SaveData for that index.
                dataRecord.DeleteField("PathFixing" + delIndex.ToString());
                dataRecord.DeleteField("PaillType" + delIndex.ToString());
                dataRecord.DeleteField("PaillSize" + delIndex.ToString());
                dataRecord.DeleteField("PaillColor" + delIndex.ToString());
                dataRecord.DeleteField("PaillOutdent" + delIndex.ToString());
                dataRecord.DeleteField("Eccentric" + delIndex.ToString());
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Méthode privée interne permettant de modifier les noms de champ des objets 'Data' en concaténant l'indice de la paillette.
        /// </summary>
        /// <param name="index">Indice de la paillette courante.</param>
        /// <param name="isIndexed">'false' pour réinitialiser les noms de champ.</param>
        private void ChangeFieldNames(int index, bool isIndexed)
        {
            // Each name is reset to its base before the suffix is added. Repeated calls therefore
            // give "PaillSize3", never "PaillSize33".
            m_FixingPath.FieldName = "PathFixing"; if (isIndexed) { m_FixingPath.FieldName += index.ToString(); }
            m_Type.FieldName = "PaillType"; if (isIndexed) { m_Type.FieldName += index.ToString(); }
            m_Dimension.FieldName = "PaillSize"; if (isIndexed) { m_Dimension.FieldName += index.ToString(); }
            m_Color.FieldName = "PaillColor"; if (isIndexed) { m_Color.FieldName += index.ToString(); }
            m_Outdent.FieldName = "PaillOutdent"; if (isIndexed) { m_Outdent.FieldName += index.ToString(); }
            m_IsEccentric.FieldName = "Eccentric"; if (isIndexed) { m_IsEccentric.FieldName += index.ToString(); }
        }
    }
}
