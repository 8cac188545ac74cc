/*
 * Checks the joining angle (FügeWinkel) and release angle (LöseWinkel) of a latch element, picking
 * the rule set by the latch's runtime type. Validate tries RastHaken, DreiecksRaste, TrapezRaste
 * and WulstRaste in that order and passes the match to one private check. That check stops at the
 * first broken rule and writes its localized message into invalidInfo. The latch lives in one
 * field that SetRastElementMember can replace between calls.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Rastelemente;
using System;

namespace VelvaTra.Snap.Validation
{
    public class RastElementInputValidation
    {
        /// <summary>
        /// May be null, for example when the owning validator was built without a latch.
        /// </summary>
        private RasteBase _rastElement;

        public RastElementInputValidation(RasteBase rastElement)
        {
            _rastElement = rastElement;
        }

        public void SetRastElementMember(RasteBase rastElement)
        {
            _rastElement = rastElement;
        }

        /// <summary>
        /// A null latch, or a type that none of the casts match, passes with a null message. Every
        /// false return from a private check sets invalidInfo, so a caller can rely on the message
        /// alone.
        /// </summary>
        public virtual bool Validate(out string invalidInfo)
        {
            invalidInfo = null;

            var rastHaken = _rastElement as RastHaken;
            if (rastHaken != null)
            {
                if (!ValidateRastHaken(ref invalidInfo, rastHaken)) return false;
            }
            else
            {
                var dreiecksRaste = _rastElement as DreiecksRaste;
                if (dreiecksRaste != null)
                {
                    if (!ValidateDreiecksraste(ref invalidInfo, dreiecksRaste)) return false;
                }
                else
                {
                    var trapezRaste = _rastElement as TrapezRaste;
                    if (trapezRaste != null)
                    {
                        if (!ValidateTrapezraste(ref invalidInfo, trapezRaste)) return false;
                    }
                    else
                    {
                        var wulstRaste = _rastElement as WulstRaste;
                        if (wulstRaste != null)
                        {
                            if (!ValidateWulstraste(ref invalidInfo, wulstRaste)) return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both angles must be present and lie between 15 and 60 inclusive: 15 and 60 pass, 14.9
        /// fails. LöseWinkel is checked before FügeWinkel, so when both are out of range only the
        /// release-angle message is reported.
        /// </summary>
        private bool ValidateDreiecksraste(ref string invalidInfo, DreiecksRaste dreiecksRaste)
        {
            if (dreiecksRaste == null || dreiecksRaste.FügeWinkel == null || dreiecksRaste.LöseWinkel == null)
            {
                invalidInfo = Resources.Füge__Lösewinkel_fehlt;
                return false;
            }

            if (dreiecksRaste.LöseWinkel.Value < 15 || dreiecksRaste.LöseWinkel.Value > 60)
            {
                invalidInfo = Resources.der_Lösewinkel_muss_im_Bereich_von_15___60_Grd_liegen;
                return false;
            }

            if (dreiecksRaste.FügeWinkel.Value < 15 || dreiecksRaste.FügeWinkel.Value > 60)
            {
                invalidInfo = Resources.der_Fügewinkel_muss_im_Bereich_von_15___60_Grd_liegen;
                return false;
            }


            return true;
        }

        /// <summary>
        /// Only FügeWinkel is required. A LöseWinkel that is set must equal 90 within 0.01, so
        /// 90.005 passes and 90.02 fails. This test runs before the 15 to 60 range check on
        /// FügeWinkel.
        /// </summary>
        private bool ValidateRastHaken(ref string invalidInfo, RastHaken rastHaken)
        {
            if (rastHaken == null || rastHaken.FügeWinkel == null)
            {
                invalidInfo = Resources.Fügewinkel_fehlt;
                return false;
            }

            if (rastHaken.LöseWinkel != null)
            {
                if (Math.Abs(rastHaken.LöseWinkel.Value - 90) > 0.01)
                {
                    invalidInfo = Resources.der_Lösewinkel_muss_90_Grd_sein;
                    return false;
                }
            }


            if (rastHaken.FügeWinkel.Value < 15 || rastHaken.FügeWinkel.Value > 60)
            {
                invalidInfo = Resources.der_Fügewinkel_muss_im_Bereich_von_15___60_Grd_liegen;
                return false;
            }



            return true;
        }

        /// <summary>
        /// Same rules and order as the DreiecksRaste check: both angles are required, and the
        /// release-angle range is tested before the joining-angle range.
        /// </summary>
        private bool ValidateTrapezraste(ref string invalidInfo, TrapezRaste trapezRaste)
        {
            if (trapezRaste == null || trapezRaste.FügeWinkel == null || trapezRaste.LöseWinkel == null)
            {
                invalidInfo = Resources.Füge__Lösewinkel_fehlt;
                return false;
            }

            if (trapezRaste.LöseWinkel.Value < 15 || trapezRaste.LöseWinkel.Value > 60)
            {
                invalidInfo = Resources.der_Lösewinkel_muss_im_Bereich_von_15___60_Grd_liegen;
                return false;
            }

            if (trapezRaste.FügeWinkel.Value < 15 || trapezRaste.FügeWinkel.Value > 60)
            {
                invalidInfo = Resources.der_Fügewinkel_muss_im_Bereich_von_15___60_Grd_liegen;
                return false;
            }


            return true;
        }

        /// <summary>
        /// Both angles must be given and equal within 0.0001, and the shared value must then be
        /// below 45: 44.9 passes, 45 fails. Equality is tested first, so angles of 50 and 40 report
        /// the mismatch rather than the limit.
        /// </summary>
        private bool ValidateWulstraste(ref string invalidInfo, WulstRaste wulstRaste)
        {
            if (wulstRaste == null || wulstRaste.FügeWinkel == null || wulstRaste.LöseWinkel == null)
            {
                invalidInfo = Resources.Füge__Lösewinkel_fehlt;
                return false;
            }
            if (Math.Abs(wulstRaste.FügeWinkel.Value - wulstRaste.LöseWinkel.Value) > 0.0001)
            {
                invalidInfo = Resources.Füge__und_Lösewinkel_müssen_identisch_sein;
                return false;
            }

            if (wulstRaste.FügeWinkel >= 45)
            {
                invalidInfo = Resources.Der_Füge__Lösewinkel__Wulstraste__muß_klgl_45Grad_sein_;
                return false;
            }

            return true;
        }
    }
}
