/*
 * A named node of the template tree, holding the templates filed directly under it and child nodes
 * keyed by their name.
 */
using System.Collections.Generic;

namespace Talrotro.OfficeTools.DataModel
{
    public class DbgTemplateCategory
    {
        public string Name;
        public List<DbgTemplate> Templates = new List<DbgTemplate>();
        public Dictionary<string, DbgTemplateCategory> SubCategories = new Dictionary<string, DbgTemplateCategory>();

        public DbgTemplateCategory(string category)
        {
            // A null category throws NullReferenceException here.
            Name = category.ToString();
        }
    } 
}
