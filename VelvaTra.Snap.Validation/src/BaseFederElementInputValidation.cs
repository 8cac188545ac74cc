/*
 * Picks and runs the input check for a snap-fit spring element. CreateInputValidationInstance maps
 * the concrete spring element type to a validator subclass. Each subclass first calls this base
 * InputsValidation, which checks the latch angles through a RastElementInputValidation, and then
 * adds its own steps. OnInvalidInfo is the shared reporting channel, and the base reports its own
 * result there.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation.GeradeBiegefeder;
using VelvaTra.Snap.Validation.Sonstige;
using VelvaTra.Snap.Validation.Torsionsfeder;
using VelvaTra.Snap.Validation.ZylinderGeschlossen;
using System;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;

namespace VelvaTra.Snap.Validation
{
    public class BaseFederElementInputValidation
    {
        /// <summary>
        /// Holds the latch check. It is created once in the constructor, and only
        /// SetRastElementMember changes which latch it checks.
        /// </summary>
        private RastElementInputValidation _rastElementInputValidation;

        /// <summary>
        /// A null rastElement is accepted, and the latch check then passes with a null message.
        /// </summary>
        public BaseFederElementInputValidation(RasteBase rastElement)

        {
            _rastElementInputValidation = new RastElementInputValidation(rastElement);
        }

        /// <summary>
        /// Gets every result of InputsValidation, including a null message when the latch passes.
        /// If it is left unset, results are only returned.
        /// </summary>
        public Action<string> OnInvalidInfo { get; set; }

        /// <summary>
        /// The first matching is test wins. If a listed type derives from one listed above it, its
        /// instances get the earlier validator, so order matters when adding types. Any other type,
        /// and a null argument, yields null, so callers must check for null.
        /// </summary>
        public static BaseFederElementInputValidation CreateInputValidationInstance(FederElementBase federElement)
        {
            if (federElement is BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme) return new BfQSchnittGestaltGleichbleibend_LineareHöhenabnahmeInputValidation(federElement as BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme);
            if (federElement is BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme) return new BfQSchnittGestaltGleichbleibend_LineareBreitenabnahmeInputValidation(federElement as BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme);
            if (federElement is BfQuerschnittGleichbleibend) return new BfQuerschnittGleichbleibendInputValidation(federElement as BfQuerschnittGleichbleibend);
            if (federElement is BfQSchnittGestaltGleichbleibend_GleicheAbsätze) return new BfQSchnittGestaltGleichbleibend_GleicheAbsätzeInputValidation(federElement as BfQSchnittGestaltGleichbleibend_GleicheAbsätze);
            if (federElement is BfQuerschnittGleichbleibend90GradAbgewinkelt) return new BfAbgewinkeltQuerschnittGleichbleibendInputValidation(federElement as BfQuerschnittGleichbleibend90GradAbgewinkelt);
            if (federElement is BfQuerschnittGleichbleibendGekrümmt) return new BfGekrümmtQuerschnittGleichbleibendInputValidation(federElement as BfQuerschnittGleichbleibendGekrümmt);
            if (federElement is KugelGeschlossen) return new KugelGeschlossenInputValidation(federElement as KugelGeschlossen);
            if (federElement is ZylinderGeschlitzt) return new ZylinderGeschlitztInputValidation(federElement as ZylinderGeschlitzt);
            if (federElement is TorsionEinseitig) return new TfEinseitigInputValidation(federElement as TorsionEinseitig);
            if (federElement is TorsionZweiseitig) return new TfZweiseitigInputValidation(federElement as TorsionZweiseitig);
            if (federElement is ZylinderGeschlossenRastelementAmInnenteil) return new ZylinderGeschlAmInnenteilInputValidation(federElement as ZylinderGeschlossenRastelementAmInnenteil);
            if (federElement is ZylinderGeschlossenRastelementAmAussenteil) return new ZylinderGeschlAmAußenteilInputValidation(federElement as ZylinderGeschlossenRastelementAmAussenteil);

            return null;
        }

        /// <summary>
        /// The bool from Validate is ignored and only the message counts: null means the latch
        /// passed, and any text is the first failure. The handler is called in both cases.
        /// </summary>
        public virtual string InputsValidation()
        {
            string invalidInfo;
            _rastElementInputValidation.Validate(out invalidInfo);
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);

            return invalidInfo;
        }


        /// <summary>
        /// Does nothing here. Subclasses override it to write a named input value onto the element
        /// they check.
        /// </summary>
        public virtual void SetInputsValueTemporär(string nameOf, object value)
        {

        }

        /// <summary>
        /// Takes the latch from the given spring element, which need not be the one this validator
        /// was built for. Later InputsValidation calls check that latch.
        /// </summary>
        public void SetRastElementMember(FederElementBase federElement)
        {
            _rastElementInputValidation.SetRastElementMember(federElement.RastElement);
        }

        /// <summary>
        /// Returns true with a localized message that contains the critical length when
        /// RastWippLänge is at or below KritischeRastwippLänge. A null critical length means no
        /// limit applies, so the result is false with a null message. Example: a critical length of
        /// 5.0 with RastWippLänge 5.0 fails because the test is &lt;=, while 5.1 passes.
        /// </summary>
        protected bool KritischeRastWipplängeUnterschritten(GeradeBiegeFeder geradeBiegeFeder, out string invalidInfo)
        {
            invalidInfo = null;

            var kritischeRw = geradeBiegeFeder.KritischeRastwippLänge();
            if (kritischeRw != null)
            {
                if (geradeBiegeFeder.RastWippLänge <= kritischeRw)
                {
                    invalidInfo = string.Format(Resources.l_muss____0_N1__mm_betragen__wegen_Querkrafteinfluß_einer_kurzen_Biegefeder_, kritischeRw);
                    return true;
                }
            }

            return false;
        }

    }
}
