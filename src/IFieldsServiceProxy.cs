/*
 * Declares a disposable client for field metadata with three Begin/End asynchronous pairs, for
 * category search, field search and field lookup, each ending in a FieldsServiceDesktopResponse.
 */
using System;

using Talrotro.Api.FieldsProxy;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Pairs a main category name with a sub-category name.
    /// </summary>
    public struct Category
    {
        public string main;
        public string sub;
    }

    public interface IFieldsServiceProxy : IDisposable
    {
        IAsyncResult BeginCategorySearch(CategorySearchSpecification categorySearchSpec, AsyncCallback callerCb, Object callerState);
        FieldsServiceDesktopResponse EndCategorySearch(IAsyncResult ar);
        IAsyncResult BeginFieldsSearch(FieldsSearchSpecification fieldsSearchSpec, AsyncCallback callerCb, Object callerState);
        FieldsServiceDesktopResponse EndFieldsSearch(IAsyncResult ar);
        IAsyncResult BeginFieldsLookup(FieldLookupSpecification lookupSpec, AsyncCallback callerCb, Object callerState);
        FieldsServiceDesktopResponse EndFieldsLookup(IAsyncResult ar);
    }
}
