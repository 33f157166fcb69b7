// The stand-in's fields service (xlfpsvc, behind the HFN proxy): category search, fields search and field lookup
// over the fields in Data/Fields.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Talrotro.Api.FieldsProxy;

namespace Talrotro.StandIn
{
    public class FieldsService : IStandInService
    {
        private class Field
        {
            public FieldsSearchResponseInfo Info;
            public string Category;
            public string[] OverriddenBy;
        }

        private List<Field> fields;

        public void Register(StandInServer server)
        {
            fields = File.ReadAllLines(Path.Combine(server.DataDirectory, "Fields.txt"))
                .Where(line => line.Length > 0 && line[0] != '#')
                .Select(Parse)
                .ToList();
            foreach (Field field in fields.Where(f => f.OverriddenBy.Length > 0))
            {
                field.Info.Attributes.OverrideInfo = new OverrideInfo
                {
                    CanBeOverriddenBy = field.OverriddenBy.Select(m => new FieldOverride { FieldId = fields.First(f => f.Info.Identity.Mnemonic == m).Info.Identity }).ToArray()
                };
            }
            server.Register("/xlfpsvc/", Answer);
        }

        private static Field Parse(string line)
        {
            string[] columns = line.Split('|');
            string[] obsolete = List(columns[6]);
            return new Field
            {
                Info = new FieldsSearchResponseInfo
                {
                    Identity = new FieldIdentity { Mnemonic = columns[0], Definition = columns[1], obsoleteMnemonics = obsolete.Length == 0 ? null : obsolete },
                    ExtendedDescription = columns[2],
                    Attributes = new FieldAttributes
                    {
                        CalcrtType = (CalcrtType)Enum.Parse(typeof(CalcrtType), columns[4]),
                        ApiDatasourceFlags = List(columns[5]).Select(name => (ApiDatasource)Enum.Parse(typeof(ApiDatasource), name)).ToArray()
                    }
                },
                Category = columns[3],
                OverriddenBy = List(columns[7])
            };
        }

        private static string[] List(string column)
        {
            return column.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private StandInResponse Answer(StandInRequest request)
        {
            var serializer = new XmlSerializer(typeof(FieldsServiceDesktopRequest));
            var item = ((FieldsServiceDesktopRequest)serializer.Deserialize(new MemoryStream(request.Body))).Item;
            var response = new FieldsServiceDesktopResponse();
            var categorySearch = item as CategorySearchSpecification;
            var fieldsSearch = item as FieldsSearchSpecification;
            var lookup = item as FieldLookupSpecification;
            if (categorySearch != null)
            {
                response.Fields = Found(fields.Where(f => string.Equals(f.Category, categorySearch.Category, StringComparison.OrdinalIgnoreCase)));
                response.Categories = fields.Select(f => f.Category).Distinct().ToArray();
            }
            else if (fieldsSearch != null)
            {
                response.Fields = Found(fields.Where(f => Holds(f.Info.Identity.Mnemonic, fieldsSearch.SearchText) || Holds(f.Info.Identity.Definition, fieldsSearch.SearchText)));
            }
            else if (lookup != null)
            {
                response.Fields = (lookup.Mnemonics ?? new string[0]).Select(Lookup).Where(info => info != null).ToArray();
            }
            else
            {
                return new StandInResponse(400, "text/plain", "The request holds no category search, fields search or field lookup.");
            }
            var body = new MemoryStream();
            new XmlSerializer(typeof(FieldsServiceDesktopResponse)).Serialize(body, response);
            return new StandInResponse(200, "text/xml", body.ToArray());
        }

        private static bool Holds(string text, string searchText)
        {
            return text.IndexOf(searchText ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static FieldsSearchResponseInfo[] Found(IEnumerable<Field> found)
        {
            return found.Select(f => Answered(f, null)).ToArray();
        }

        /// <summary>The field with the mnemonic, or with it among its obsolete ones (case ignored); then the answer also names the requested mnemonic.</summary>
        private FieldsSearchResponseInfo Lookup(string mnemonic)
        {
            Field field = fields.FirstOrDefault(f => f.Info.Identity.Mnemonic == mnemonic);
            if (field != null)
                return Answered(field, null);
            field = fields.FirstOrDefault(f => string.Equals(f.Info.Identity.Mnemonic, mnemonic, StringComparison.OrdinalIgnoreCase)
                || (f.Info.Identity.obsoleteMnemonics ?? new string[0]).Contains(mnemonic, StringComparer.OrdinalIgnoreCase));
            return field == null ? null : Answered(field, mnemonic);
        }

        private static FieldsSearchResponseInfo Answered(Field field, string requestedMnemonic)
        {
            if (requestedMnemonic == null)
                return field.Info;
            FieldIdentity identity = field.Info.Identity;
            return new FieldsSearchResponseInfo
            {
                Identity = new FieldIdentity { Mnemonic = identity.Mnemonic, RequestedMnemonic = requestedMnemonic, Definition = identity.Definition, obsoleteMnemonics = identity.obsoleteMnemonics },
                ExtendedDescription = field.Info.ExtendedDescription,
                Attributes = field.Info.Attributes
            };
        }
    }
}
