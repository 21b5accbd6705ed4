/*
 * Receives the designer's validation results and copies their messages as plain strings into a
 * list supplied by the caller. The list is cleared first, so it only holds the latest report.
 * SetErrorList swaps the target list; the stored reset event is never signalled here.
 */
using System.Collections;
using System.Collections.Generic;

using System.Activities.Presentation.Validation;
using System.Threading;

namespace WF4Designer
{
    public class ValidationErrorService : IValidationErrorService
    {
        IList _errorList;
        AutoResetEvent _resetEvent;
            
        public ValidationErrorService(IList errorList, AutoResetEvent resetEvent)
        {
            _errorList = errorList;
            _resetEvent = resetEvent;
        }

        public void SetErrorList(IList errorList)
        {
            _errorList = errorList;
        }

        public void ShowValidationErrors(IList<ValidationErrorInfo> errors)
        {
            _errorList.Clear();
            foreach (ValidationErrorInfo errorItem in errors)
            {
                _errorList.Add(errorItem.Message);
            }
        }
    }
}
