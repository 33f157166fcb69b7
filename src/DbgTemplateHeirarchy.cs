/*
 * Holds the built template model: all templates in an array, templates by trimmed upper-cased
 * name, a two-level category tree, the set of player names, and a map from ids to display texts.
 * FindDisplayName and OrderDisplay turn ids into readable labels through DisplayTexts, so
 * PopulateHierarchy must set DisplayTexts before either is called.
 */
using System;
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel.DbgService;

namespace Talrotro.OfficeTools.DataModel
{
    public class DbgTemplateHeirarchy
    {
        public Dictionary<string, TemplateLibraryReferencesR> DisplayTexts;
        public DbgTemplate[] Templates;
        public Dictionary<string, DbgTemplateCategory> Categories = new Dictionary<string, DbgTemplateCategory>();
        /// <summary>
        /// Used as a set: only the keys matter, and values are added as null.
        /// </summary>
        public Dictionary<string, Object> Players = new Dictionary<string, Object>();
        public Dictionary<string, DbgTemplate> TemplatesByName = new Dictionary<string, DbgTemplate>();
        private bool _isBasv;
        
        public DbgTemplateHeirarchy(bool isBasv = false)
        {
            _isBasv = isBasv;
        }

        /// <summary>
        /// Falls back to the id itself when no display text exists, so an unknown key "FX" returns
        /// "FX".
        /// </summary>
        public string FindDisplayName(string enumName)
        {
            TemplateLibraryReferencesR item;
            DisplayTexts.TryGetValue(enumName, out item);
            if (item == null)
            {
                return enumName;
            }
            return item.text;
        }
        /// <summary>
        /// Sorts the values by display label, or by key when no label exists, and returns them in
        /// that order. Two keys that map to the same label make SortedList.Add throw
        /// ArgumentException.
        /// </summary>
        public List<Object> OrderDisplay(Dictionary<string, object> dict)
        {
            List<Object> list = new List<Object>();
            SortedList<string, object> sorted = new SortedList<string, object>();
            foreach(var item in dict)
            {
                TemplateLibraryReferencesR value;
                DisplayTexts.TryGetValue(item.Key, out value);
                if(value == null)
                {
                    sorted.Add(item.Key, item.Value);
                }
                else
                {
                    sorted.Add(value.text, item.Value);
                }
            }
            list.AddRange(sorted.Values);
            return list;
        }
    }
}
