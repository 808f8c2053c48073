// Stand-in for MySQL's Entity Framework 6 provider (see MySqlProviderServices.cs): the store types the archive model
// uses and their mapping to and from the model's primitive types.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace MySql.Data.EntityFramework
{
    public sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "5.5";

        private const string Manifest =
            "<ProviderManifest Namespace=\"MySql\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"bool\" PrimitiveTypeKind=\"Boolean\" />" +
            "<Type Name=\"smallint\" PrimitiveTypeKind=\"Int16\" />" +
            "<Type Name=\"int\" PrimitiveTypeKind=\"Int32\" />" +
            "<Type Name=\"bigint\" PrimitiveTypeKind=\"Int64\" />" +
            "<Type Name=\"float\" PrimitiveTypeKind=\"Single\" />" +
            "<Type Name=\"double\" PrimitiveTypeKind=\"Double\" />" +
            "<Type Name=\"datetime\" PrimitiveTypeKind=\"DateTime\"><FacetDescriptions>" +
            "<Precision Minimum=\"0\" Maximum=\"6\" DefaultValue=\"0\" Constant=\"false\" /></FacetDescriptions></Type>" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"16383\" DefaultValue=\"255\" Constant=\"false\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"longtext\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"1073741823\" Constant=\"true\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"longblob\" PrimitiveTypeKind=\"Binary\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"2147483647\" Constant=\"true\" />" +
            "<FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "</Types><Functions /></ProviderManifest>";

        public MySqlProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            Facet maxLength;
            switch (edmType.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    if (storeType.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
                    {
                        return TypeUsage.CreateStringTypeUsage(edmType, true, false, (int)maxLength.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edmType, false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            Facet maxLength;
            switch (((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return Store("bool");
                case PrimitiveTypeKind.Int16: return Store("smallint");
                case PrimitiveTypeKind.Int32: return Store("int");
                case PrimitiveTypeKind.Int64: return Store("bigint");
                case PrimitiveTypeKind.Single: return Store("float");
                case PrimitiveTypeKind.Double: return Store("double");
                case PrimitiveTypeKind.DateTime: return Store("datetime");
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["longblob"], false);
                case PrimitiveTypeKind.String:
                    if (edmType.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
                    {
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, (int)maxLength.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["longtext"], true, false);
                default:
                    // Any other kind, such as Decimal, Guid or Time, throws here, whereas MySQL's
                    // own provider maps these kinds to store types as well.
                    throw new NotSupportedException("No MySQL type for " + edmType.EdmType.Name + " in this stand-in.");
            }
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws in this stub, even the store schema definition and
            // mapping, which MySQL's provider returns as XML readers.
            throw new NotSupportedException(informationType + " is not part of this stand-in.");
        }

        private TypeUsage Store(string name)
        {
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[name]);
        }
    }
}
