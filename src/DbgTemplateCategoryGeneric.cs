/*
 * Generic form of the category node. Its name comes from any value's ToString, and its children
 * are keyed by S, each keying its own children by int.
 */
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel.DbgService;

namespace Talrotro.OfficeTools.DataModel
{
    public class DbgTemplateCategory<T,S>
    {
        public string Name;
        public List<DbgTemplate> Templates = new List<DbgTemplate>();
        public Dictionary<S, DbgTemplateCategory<S, int>> SubCategories = new Dictionary<S, DbgTemplateCategory<S, int>>();

        public DbgTemplateCategory(T category)
        {
            Name = category.ToString();
        }
    } 
}
