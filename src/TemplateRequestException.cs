/*
 * Reports a failure under its own message, keeping the exception that caused it as its inner
 * exception.
 */
using System;

namespace Talrotro.OfficeTools.DataModel
{
    public class TemplateRequestException : Exception
    {
        public TemplateRequestException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
