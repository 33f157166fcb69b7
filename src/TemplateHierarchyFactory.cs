/*
 * Builds a DbgTemplateHeirarchy from either of two template library formats: localized template
 * metadata or a legacy TemplateLibrary. Both overloads fill DisplayTexts first, then turn each
 * source template into a DbgTemplate, register it by trimmed upper-cased name, file it into a
 * two-level category tree created on demand through UpdateInsert, and record its players in
 * model.Players. Errors while copying one template or filing one category are logged, and the loop
 * moves on. DisplayTexts is replaced, but TemplatesByName, Categories and Players are added to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Talrotro.OfficeTools.DataModel.DbgService;
using Talrotro.OfficeTools.DataModel.Xltsvsvc;
using NLog;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Api.FieldsProxy;

namespace Talrotro.OfficeTools.DataModel
{    
    public class DbgTemplateHierarchyFactory
    {
        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        static DbgTemplateHierarchyFactory()
        {
            LOGGER = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Create a sorted list from the library.
        /// </summary>
        /// <param name="library"></param>
        /// <param name="model"></param>
        public static void PopulateHierarchy(localizedTemplateMetadata_t library, DbgTemplateHeirarchy model, bool isDerivTemplates = false)
        {
            // Lookup over the library's reference data, supplying asset class texts and full role
            // titles.
            DbgTemplateReferenceLookup lookup = new DbgTemplateReferenceLookup(library);

            // process references
            model.DisplayTexts = new Dictionary<string, TemplateLibraryReferencesR>();

            // Parse categories
            foreach (KeyValuePair<string, string> item in lookup.AssetClasses)
            {
                TemplateLibraryReferencesR reference = new TemplateLibraryReferencesR();
                reference.id = item.Key;
                reference.text = item.Value;
                model.DisplayTexts.Add(reference.id, reference);
            }

            List<DbgTemplate> templates = new List<DbgTemplate>();

            int index = 0;

            // parse each template model
            foreach (templateMetadata_t t in library.templateMetadata)
            {
                DbgTemplate template = new DbgTemplate();
                try
                {
                    // In derivative mode a template is kept only if its keywords include the exact
                    // element DLIB and its asset class string contains 420840 as a substring. All
                    // others are skipped before being added or indexed.
                    if (isDerivTemplates)
                    {
                        if (t.keywords.Contains("DLIB") && t.ASSET_CLASSES_LABELS_STRING.Contains("420840"))
                        { }
                        else
                            continue;
                    }

                    // The template is added before its fields are copied, so one that fails
                    // partway stays in the result partly filled. index follows its position in the
                    // list.
                    templates.Add(template);
                    template.arrayIndex = index++;

                    // Parsing with the invariant culture keeps the result independent of the
                    // machine locale. An unparseable date throws and leaves every later field
                    // unset.
                    template.date = DateTime.Parse(t.date, CultureInfo.InvariantCulture);

                    template.description = t.description;

                    // Replace \20 escapes with spaces
                    int keywordLength = t.keywords == null ? 0 : t.keywords.Length;
                    template.keywords = new string[keywordLength];
                    if (t.keywords != null)
                    {
                        // Replaces the empty array from the line above whenever keywords exist.
                        // For example, Fixed\20Income becomes Fixed Income.
                        template.keywords = t.keywords.Select(s => s.Replace("\\20", " ")).ToArray();
                    }

                    // In derivative mode the area labels become main categories.
                    CopyCategories(t, ref template.categories, isDerivTemplates);

                    template.name = t.name;
                    template.title = t.title;
                    // This format has no type field, so every template is marked xls.
                    template.type = DbgTemplateType.xls;
                    template.bundleName = t.bundleName;
                    template.bundleVersion = t.bundleVersion;
                    template.imageid = t.imageid;
                    template.version = t.version.ToString();
                    // Role labels are converted to full titles where the lookup knows them.
                    template.players = GetPlayersArray(t, lookup);
                    // Every template from this format gets the single model type BBGR.
                    template.modelTypes = new ModelType[] { ModelType.BBGR };
                    template.progid = t.progid;
                    // A duplicate or null name throws and is logged. The template then stays in
                    // Templates but not in TemplatesByName.
                    model.TemplatesByName.Add(template.name.Trim().ToUpper(), template);
                }
                catch (Exception ex)
                {
                    LOGGER.ErrorException("Template data error. ", ex);
                }
                // UpdateInsert creates any missing main or sub node, so no pre-built tree is
                // needed.
                foreach (Category cat in template.categories ?? new Category[0])
                {
                    try
                    {
                        DbgTemplateCategory level1 = UpdateInsert(model.Categories, cat.main);
                        if (String.IsNullOrEmpty(cat.sub))
                        {
                            level1.Templates.Add(template);
                        }
                        else
                        {
                            DbgTemplateCategory level2 = UpdateInsert(level1.SubCategories, cat.sub);
                            level2.Templates.Add(template);
                        }
                    }
                    catch (Exception ex)
                    {
                        LOGGER.ErrorException("Template category error. ", ex);
                    }
                }
                // Records each distinct player name once; the values stay null.
                foreach (string player in template.players ?? new string[0])
                {
                    if (!model.Players.ContainsKey(player))
                    {
                        model.Players.Add(player, null);
                    }
                }
            }

            // Templates is assigned only after the loop, so skipped derivative templates leave no
            // gaps, unlike the legacy overload's fixed-size array.
            model.Templates = templates.ToArray();
        }
        
        #region logic for legacy library

        /// <summary>
        /// Create a sorted list from the library.
        /// </summary>
        /// <param name="library"></param>
        /// <param name="model"></param>
        public static void PopulateHierarchy(TemplateLibrary library, DbgTemplateHeirarchy model) 
        {
            // Legacy references already carry an id and text and are stored as they are. A
            // repeated id makes Dictionary.Add throw, and this happens outside any catch.
            model.DisplayTexts = new Dictionary<string, TemplateLibraryReferencesR>();
            foreach (TemplateLibraryReferencesR reference in library.References.R)
            {
                model.DisplayTexts.Add(reference.id, reference);
            }

            // Sized to the source count. Each slot is filled before copying, so failed templates
            // remain as partly filled entries rather than nulls.
            model.Templates = new DbgTemplate[library.DBGTemplates.Length];

            int arrayIndex = 0;

            // Build Templates
            foreach (Template t in library.DBGTemplates)
            {
                DbgTemplate template = new DbgTemplate();
                try
                {
                    model.Templates[arrayIndex] = template;
                    template.arrayIndex = arrayIndex++;
                    template.author = t.author;
                    template.authorUUID = t.authorUUID;
                    template.date = t.date;
                    template.description = t.description;
                    int keywordLength = t.Keywords == null ? 0 : t.Keywords.Length;
                    template.keywords = new string[keywordLength];
                    if (t.Keywords != null)
                    {
                        Array.Copy(t.Keywords, template.keywords, keywordLength);
                    }
                    CopyCategories(t.Markets, ref template.categories);
                    template.name = t.name;
                    template.title = t.title;

                    // Converts the legacy type to DbgTemplateType by name. A name that
                    // DbgTemplateType lacks throws and is logged, leaving the later fields unset.
                    template.type = (DbgTemplateType)Enum.Parse(typeof(DbgTemplateType), t.type.ToString());

                    template.url = t.url;
                    template.urlBitmap = t.urlBitmap;
                    template.version = t.version;
                    template.players = t.Players;
                    template.modelTypes = t.ModelTypes;
                    template.progid = t.progid;
                    model.TemplatesByName.Add(template.name.Trim().ToUpper(), template);
                }
                catch (Exception ex)
                {
                    LOGGER.ErrorException("Template data error. ", ex);
                }
                foreach (Category cat in template.categories ?? new Category[0])
                {
                    try
                    {
                        DbgTemplateCategory level1 = UpdateInsert(model.Categories, cat.main);
                        if (String.IsNullOrEmpty(cat.sub))
                        {
                            level1.Templates.Add(template);
                        }
                        else
                        {
                            DbgTemplateCategory level2 = UpdateInsert(level1.SubCategories, cat.sub);
                            level2.Templates.Add(template);
                        }
                    }
                    catch (Exception ex)
                    {
                        LOGGER.ErrorException("Template category error. ", ex);
                    }
                }
                foreach(string player in template.players ?? new string[0])
                {
                    if(!model.Players.ContainsKey(player))
                    {
                        model.Players.Add(player, null);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Returns the node for the name, creating and adding an empty one on first use, so filing
        /// under Equity twice creates the node once. A null name throws ArgumentNullException,
        /// which the callers' catch logs.
        /// </summary>
        private static DbgTemplateCategory UpdateInsert(Dictionary<string, DbgTemplateCategory> dict, string category)
        {
            DbgTemplateCategory cat;
            dict.TryGetValue(category, out cat);

            if (cat == null)
            {
                cat = new DbgTemplateCategory(category);
                dict.Add(category, cat);
            }
            return cat;
        }

        #region logic for legacy library
        /// <summary>
        /// Each path's first field becomes main and the last later field becomes sub. The array is
        /// created at the first field seen and sized to the number of paths.
        /// </summary>
        private static void CopyCategories(TPath[] src, ref Category[] dst)
        {
            for (int i = 0; i < src.Length; i++)
            {
                for (int j = 0; j < src[i].F.Length; j++)
                {
                    if (dst == null)
                    {
                        dst = new Category[src.Length];
                    }
                    if (j == 0)
                    {
                        dst[i].main = src[i].F[j];
                    }
                    else
                    {
                        dst[i].sub = src[i].F[j];
                    }
                }
            }
        }
        #endregion

        #region logic for new library

        /// <summary>
        /// Only the first asset class is used, and one Category is made per area label. Normally
        /// main is that asset class and sub is the label; in derivative mode the label itself is
        /// main and sub is left empty. For example, asset classes "Equity, Credit" and areas "Risk,
        /// Pricing" give Equity/Risk and Equity/Pricing. With no asset classes, dst is left
        /// untouched.
        /// </summary>
        private static void CopyCategories(templateMetadata_t srcTemplate, ref Category[] dst, bool isDerivTemplates = false)
        {
            string[] categories = SplitLabelString(srcTemplate.ASSET_CLASSES_LABELS_STRING);
            if (categories.Length < 1)
            {
                return;
            }
            string[] subCategories = SplitLabelString(srcTemplate.AOI_LABEL_STRING);

            if (dst == null)
            {
                dst = new Category[subCategories.Length];
            }

            for (int i = 0; i < subCategories.Length; i++)
            {
                if (isDerivTemplates)
                {
                    dst[i].main = subCategories[i];
                }
                else
                {
                    dst[i].main = categories[0];
                    dst[i].sub = subCategories[i];
                }
                    
            }
        }

        /// <summary>
        /// Splits the role labels and swaps each one for its full title when the lookup has it,
        /// leaving unknown labels as they are.
        /// </summary>
        private static string[] GetPlayersArray(templateMetadata_t srcTemplate, DbgTemplateReferenceLookup dbgTemplateReferenceLookup)
        {
            string[] playersArray = SplitLabelString(srcTemplate.ROLE_LABEL_STRING);

            // convert to full title
            for (int j = 0; j < playersArray.Length; j++)
            {
                string fullTitle;
                if (dbgTemplateReferenceLookup.TryGetRole(playersArray[j], out fullTitle))
                {
                    playersArray[j] = fullTitle;
                }
            }

            return playersArray;
        }

        /// <summary>
        /// Splits on commas, drops empty parts and trims the rest, so "A, B,,C" gives A, B and C.
        /// Trimming comes after removal, so a part made only of spaces survives as an empty string:
        /// "A, ,B" gives A, an empty string and B. A null input throws.
        /// </summary>
        private static string[] SplitLabelString(string str)
        {
            return str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        #endregion


    }
}
