/*
 * Chooses the drawable shown for a monitoring position from two inputs: how the position was
 * identified and its current state. Each identity maps to a family of images, and within that
 * family the state picks a variant. Fail and Time share one variant, Late, Missing, WrongPlace and
 * WrongOrder share another, and every other state falls to the default. Drawables are found by
 * resource name at run time through GetImageResource, so each named image must exist among the
 * app's drawable resources; nothing checks this at compile time.
 */
using Android.Widget;
using Beacons.Core.ApiInfrastructure;
using Beacons.Core.Enums;
using Models;
using Storage;
using Beacons.Core.ViewModels;
using Beacons.Core.Servicies;
using CheckpointMonitoringPage = Beacons.Core.ViewModels.CheckpointMonitoringPage;

namespace Beacons.Droid
{
    public static class ImageByPositionExtension
    {
        /// <summary>
        /// A null image or a null position leaves the image untouched. Example: an SMS position in
        /// Late state gets icon_phone_yellow, Fail gives icon_phone_blue, and a state outside both
        /// named groups gives icon_phone_green.
        /// </summary>
        public static void SetImageByPosition(this ImageView image, MonitoringPositionDTO position)
        {
            if (image != null && position != null)
            {
                // For NFC cards every branch, the default included, sets the same drawable, so the
                // state has no visible effect for this identity.
                if (position.PositionIdentity == PositionIdentity.NFCCard)
                {
                    switch (position.PositionState)
                    {
                        // Fail and Time form the first group. The fully qualified enum names here
                        // and the aliased CheckpointMonitoringPage names in other branches refer
                        // to the same PositionState type.
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Fail:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("icon_nfc_visitor"));
                            break;
                        // Late, Missing, WrongPlace and WrongOrder form the second group in every
                        // branch.
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Late:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Missing:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongPlace:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("icon_nfc_visitor"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("icon_nfc_visitor"));
                            break;
                    }
                }

                else if (position.PositionIdentity == PositionIdentity.SMS)
                {
                    // SMS positions use the phone image family: blue, yellow and green for the
                    // three groups.
                    switch (position.PositionState)
                    {
                        case CheckpointMonitoringPage.PositionState.Fail:
                        case CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("icon_phone_blue"));
                            break;
                        case CheckpointMonitoringPage.PositionState.Late:
                        case CheckpointMonitoringPage.PositionState.Missing:
                        case CheckpointMonitoringPage.PositionState.WrongPlace:
                        case CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("icon_phone_yellow"));
                            break;
                        default:
                            // The default covers every state not named in the two groups above.
                            image.SetImageResource(image.GetImageResource("icon_phone_green"));
                            break;
                    }
                }
                else if (position.PositionIdentity == PositionIdentity.ManualEntry)
                {

                    // Manual entries use the sms image family, which is separate from the phone
                    // family used for SMS positions.
                    switch (position.PositionState)
                    {
                        case CheckpointMonitoringPage.PositionState.Fail:
                        case CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("icon_sms_blue"));
                            break;
                        case CheckpointMonitoringPage.PositionState.Late:
                        case CheckpointMonitoringPage.PositionState.Missing:
                        case CheckpointMonitoringPage.PositionState.WrongPlace:
                        case CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("icon_sms_yellow"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("icon_sms_green"));
                            break;
                    }
                }
                else if (position.PositionIdentity == PositionIdentity.QR)
                {

                    // QR positions use the ticket drawables, whose names have no icon_ prefix.
                    switch (position.PositionState)
                    {
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Fail:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("ticket_blue"));
                            break;
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Late:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Missing:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongPlace:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("ticket_yellow"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("ticket_green"));
                            break;
                    }
                }
                else if (position.PositionIdentity == PositionIdentity.IMS)
                {
                    // IMS positions use the screen image family with the same three colour
                    // variants.
                    switch (position.PositionState)
                    {
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Fail:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("icon_screen_blue"));
                            break;
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Late:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Missing:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongPlace:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("icon_screen_yellow"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("icon_screen_green"));
                            break;
                    }
                }
                else if (position.PositionIdentity == PositionIdentity.Email)
                {
                    // Email positions use the email image family.
                    switch (position.PositionState)
                    {
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Fail:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("icon_email_blue"));
                            break;
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Late:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Missing:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongPlace:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("icon_email_yellow"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("icon_email_green"));
                            break;
                    }
                }
                else
                {
                    // Any other identity value reaches this branch and uses the calendar family,
                    // so this branch also serves as the fallback for identities not matched above.
                    switch (position.PositionState)
                    {
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Fail:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Time:
                            image.SetImageResource(image.GetImageResource("calendar_blue"));
                            break;
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Late:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.Missing:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongPlace:
                        case Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState.WrongOrder:
                            image.SetImageResource(image.GetImageResource("calendar_yellow"));
                            break;
                        default:
                            image.SetImageResource(image.GetImageResource("calendar_green"));
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// GetIdentifier resolves the name among drawables in the context's own package and returns
        /// 0 when no such resource exists; the id is looked up again on every call, with no
        /// caching.
        /// </summary>
        static int GetImageResource(this ImageView image,string resourceName)
        {
            return image.Resources.GetIdentifier(resourceName, "drawable", image.Context.PackageName);
        }


    }
}
