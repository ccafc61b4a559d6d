using Obrabex.Sdx.ClientServer.CommonData;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.Common.SessionService;
using Obrabex.Sdx.Controls.SharedUI;
using Obrabex.Sdx.ControlsLibrary.TaskDialog;
using Obrabex.Sdx.mobile.ClientServer.CommonData.Misc;
using System;
using System.Windows.Forms;

namespace Obrabex.Sdx.Container
{
    /// <summary>
    /// What the user chose when a package failed to open
    /// </summary>
    public enum ExceptionHandlerResult
    {
        Retry,
        Cancel,
        Continue
    }

    /// <summary>
    /// Access to the package is denied: the user may try again
    /// </summary>
    public class AccessDeniedExceptionHandler
    {
        readonly MountRequest _request;
        readonly AccessDeniedException _error;

        public AccessDeniedExceptionHandler(MountRequest request, AccessDeniedException error)
        {
            _request = request;
            _error = error;
        }

        public ExceptionHandlerResult Handle()
        {
            return ShowRetry("You have no access to the package " + _request.Name, _error.Message);
        }

        internal static ExceptionHandlerResult ShowRetry(string instruction, string content)
        {
            var result = ObrabexTasks.ShowTaskMessage(TaskDialogIcon.Shield, "Access denied", instruction, content,
                TaskDialogCommonButtons.Retry | TaskDialogCommonButtons.Cancel, null, null, false, true);
            return result == DialogResult.Retry ? ExceptionHandlerResult.Retry : ExceptionHandlerResult.Cancel;
        }
    }

    /// <summary>
    /// The client access service denies access to the package: the user may try again
    /// </summary>
    public class AccessPackageExceptionHandler
    {
        readonly MountRequest _request;
        readonly ISessionService _session;
        readonly AccessPackageException _error;

        public AccessPackageExceptionHandler(MountRequest request, ISessionService session, AccessPackageException error)
        {
            _request = request;
            _session = session;
            _error = error;
        }

        public ExceptionHandlerResult Handle()
        {
            var user = _session.IsUserSignedIn() ? _session.GetUserAccountInfo().UserId : "nobody";
            return AccessDeniedExceptionHandler.ShowRetry("The package " + _request.Name + " is not open to " + user, _error.Message);
        }
    }

    /// <summary>
    /// A failure to open the package that the user can only close
    /// </summary>
    public abstract class CloseExceptionHandler
    {
        readonly string _instruction;
        readonly Exception _error;

        protected CloseExceptionHandler(string instruction, Exception error)
        {
            _instruction = instruction;
            _error = error;
        }

        public ExceptionHandlerResult Handle()
        {
            ObrabexTasks.ShowTaskMessage(TaskDialogIcon.Shield, "Unable to open package", _instruction, _error.Message,
                TaskDialogCommonButtons.Close, _error.InnerException == null ? null : _error.InnerException.Message, null, false, true);
            return ExceptionHandlerResult.Cancel;
        }
    }

    /// <summary>
    /// The package's envelope failed to open
    /// </summary>
    public class OpenEnvelopeExceptionHandler : CloseExceptionHandler
    {
        public OpenEnvelopeExceptionHandler(OpenEnvelopeException error)
            : base("The package's envelope failed to open", error)
        {
        }
    }

    /// <summary>
    /// The package could not be opened
    /// </summary>
    public class ContainerOpenExceptionHandler : CloseExceptionHandler
    {
        public ContainerOpenExceptionHandler(ContainerOpenException error)
            : base("The package could not be opened", error)
        {
        }
    }

    /// <summary>
    /// The package is not a readable archive
    /// </summary>
    public class ContainerCorruptedExceptionHandler : CloseExceptionHandler
    {
        public ContainerCorruptedExceptionHandler(ContainerCorruptedException error)
            : base("The package is corrupted", error)
        {
        }
    }

    /// <summary>
    /// Any other failure to open the package
    /// </summary>
    public class GenericExceptionHandler : CloseExceptionHandler
    {
        public GenericExceptionHandler(Exception error)
            : base("There was an unexpected error opening the package", error)
        {
        }
    }
}
