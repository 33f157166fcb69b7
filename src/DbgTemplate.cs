/*
 * Holds one template's descriptive data as public fields, which the hierarchy-building code fills
 * in and then uses to index the template by name, category and player.
 */
using System;
using Talrotro.OfficeTools.DataModel.DbgService;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class DbgTemplate
    {
        public Category[] categories; 

        // default filter is "on" aka true
        public bool isIncluded = true;
        public string[] players;
        public ModelType[] modelTypes;
        public string progid;
        public string[] keywords;
        public string[] relatedFunctions;
        public string version; 
        public string urlBitmap;
        public string url;
        public DbgTemplateType type;
        public string title;
        public string name;
        public string description;
        public DateTime date;
        public int authorUUID;
        public string author;
        public int imageid;
        public string bundleName;
        public string bundleVersion;
        /// <summary>
        /// Slot of this template in the model's Templates array, assigned in build order.
        /// </summary>
        public int arrayIndex;

        public override string ToString()
        {
            // Returns null when population failed before the name was copied.
            return name;
        }
    }
}
