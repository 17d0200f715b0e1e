/*
 * Gates instrument edits. Each check returns true when the instrument, or every instrument in the
 * sequence, passes. Otherwise it shows a one-hour error snackbar naming the failing instruments
 * and returns false.
 */
using NorsaLix.Models.Instruments;
using NorsaLix.Resources.Strings;

namespace NorsaLix.Helpers
{
    public static class PermissionsHelper
    {
        /// <summary>
        /// Only CanEdit is checked here; CanDelete plays no part.
        /// </summary>
        public static bool CheckPermissions(Instrument instrument)
        {
            if (instrument.Permissions.CanEdit)
            {
                return true;
            }

            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsEdit_ErrorPermissionsSingle.Replace("{0}", instrument.Identification));
            return false;
        }

        /// <summary>
        /// An unsigned instrument passes and a signed one is refused.
        /// </summary>
        public static bool CheckSigned(Instrument instrument)
        {
            if (!instrument.IsSigned)
            {
                return true;
            }

            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsEdit_ErrorSignedSingle.Replace("{0}", instrument.Identification));
            return false;
        }

        public static bool CheckPermissions(IEnumerable<Instrument> instruments)
        {
            // Where is lazy, so Any and the later Select each enumerate instruments again. An
            // empty sequence passes.
            var instrumentsWithoutPermissions = instruments.Where(i => !i.Permissions.CanEdit);
            if (!instrumentsWithoutPermissions.Any())
            {
                return true;
            }

            // Identifications are joined with single spaces, so A1 and B2 give "A1 B2". This text
            // replaces every {0} in the resource string.
            var instrumentsListStr = string.Join(" ", instrumentsWithoutPermissions.Select(i => i.Identification));
            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsEdit_ErrorPermissionsMultiple.Replace("{0}", instrumentsListStr));
            return false;
        }

        public static bool CheckSigned(IEnumerable<Instrument> instruments)
        {
            // Same pattern as the permissions check: the sequence is enumerated twice, and an
            // empty sequence passes.
            var instrumentsSigned = instruments.Where(i => i.IsSigned);
            if (!instrumentsSigned.Any())
            {
                return true;
            }

            var instrumentsListStr = string.Join(" ", instrumentsSigned.Select(i => i.Identification));
            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsEdit_ErrorSignedMultiple.Replace("{0}", instrumentsListStr));
            return false;
        }
    }
}
