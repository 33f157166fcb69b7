using System.Collections.Generic;
using System.Linq;
using Talrotro.OfficeTools.DataModel.Xltsvsvc;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// The label references of a template library: asset class label ids with their texts,
    /// and role label ids with their full titles.
    /// </summary>
    public class DbgTemplateReferenceLookup
    {
        private readonly Dictionary<string, string> _roles;

        /// <summary>
        /// ToDictionary throws on a null or duplicate id, so a single repeated label makes
        /// construction fail.
        /// </summary>
        public DbgTemplateReferenceLookup(localizedTemplateMetadata_t library)
        {
            AssetClasses = library.assetClassLabels.ToDictionary(label => label.id, label => label.text);
            _roles = library.roleLabels.ToDictionary(label => label.id, label => label.text);
        }

        public Dictionary<string, string> AssetClasses { get; private set; }

        /// <summary>
        /// An unknown role id returns false with fullTitle null; a null roleId throws.
        /// </summary>
        public bool TryGetRole(string roleId, out string fullTitle)
        {
            return _roles.TryGetValue(roleId, out fullTitle);
        }
    }
}
