/*
 * Lets the user give a cash discount either as a percentage in textBox or as an amount in
 * ctrlUmsatz1, against a turnover set through SetUmsatz. Leaving the percent box computes the
 * amount, locks the amount box and shows the remaining sum; leaving a valid amount locks the
 * percent box instead, and clearing a field unlocks the other one. All figures use _dUmsatz, so
 * SetUmsatz has to be called before the user edits.
 */
using System;
using System.Windows.Forms;
using Dralalio.UACommonUD.IdxFieldValidation;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public partial class CtrlSkontoProzent : UserControl
    {
        /// <summary>
        /// Turnover the discount applies to; stays 0 until SetUmsatz and may be negative, so
        /// comparisons and outputs use absolute values.
        /// </summary>
        double _dUmsatz;

        CFieldValidatorStdCtrls _Skontobetrag_FieldValidator = null;
        CFieldValidatorStdCtrls _SkontoPrz_FieldValidator = null;

        public CtrlSkontoProzent()
            : base()
        {
            InitializeComponent();

            // Both validators get the same settings and a pattern that matches any character other
            // than a minus sign, digit, dot or comma.
            _Skontobetrag_FieldValidator = new CFieldValidatorStdCtrls(null, this.ctrlUmsatz1.ceUmsatz, 11, @"[^\-0-9.,]", false, false, false, false, true, null, true);
            _Skontobetrag_FieldValidator.ValidatedLeave += _Skontobetrag_FieldValidator_ValidatedLeave;
            _Skontobetrag_FieldValidator.ValidatedKeyPressed += _Skontobetrag_FieldValidator_ValidatedKeyPressed;

            _SkontoPrz_FieldValidator = new CFieldValidatorStdCtrls(null, this.textBox, 11, @"[^\-0-9.,]", false, false, false, false, true, null, true);
            _SkontoPrz_FieldValidator.ValidatedLeave += _SkontoPrz_FieldValidator_ValidatedLeave;
            _SkontoPrz_FieldValidator.ValidatedKeyPressed += _SkontoPrz_FieldValidator_ValidatedKeyPressed;
        }

        protected override void OnEnter(EventArgs e)
        {
            this.textBox.SelectAll();
            base.OnEnter(e);
        }

        void _SkontoPrz_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {
        }

        void _SkontoPrz_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.textBox.Text))
            {
                this.ctrlUmsatz1.ceUmsatz.Enabled = true;
            }
            else
            {
                double dSkontobetrag = 0;
                double.TryParse(this.textBox.Text, out dSkontobetrag);

                // Rounds the discount to cents, half up: turnover -100 at 3 percent gives -3 +
                // 0.005 = -2.995, times 100 is -299.5, floored to -300, so -3.00; shown as 3.00
                // with 97.00 remaining. A percentage that fails to parse counts as 0.
                double dNettobetrag = (double)(Math.Floor((double)(100 * (_dUmsatz * dSkontobetrag / 100 + 0.005))) / 100);

                this.ctrlUmsatz1.Value = Math.Abs(dNettobetrag).ToString("F2");
                this.ctrlUmsatz1.ceUmsatz.Enabled = false;

                this.lblRestbetrag.Text = Math.Abs(_dUmsatz - dNettobetrag).ToString("F2");
            }
        }

        public void SetUmsatz(double dUmsatz)
        {
            _dUmsatz = dUmsatz;
        }

        public void SetSkontoBetrag(double dSkonto) 
        {
            // A zero discount leaves the shown amount as it was, but the remaining sum,
            // abs(abs(turnover) - discount), is recomputed in every case.
            if (dSkonto != 0) this.ctrlUmsatz1.Value = Math.Abs(dSkonto).ToString("F2");
            this.lblRestbetrag.Text = Math.Abs(Math.Abs(_dUmsatz) - dSkonto).ToString("F2");
        }

        void _Skontobetrag_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {
        }

        void _Skontobetrag_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            double dSkontobetrag = 0;
            if (this.ctrlUmsatz1.ceUmsatz.Value != null
                && !string.IsNullOrWhiteSpace((this.ctrlUmsatz1.ceUmsatz.Value).ToString()))
            {
                // An amount that does not parse leaves both fields and the remaining sum as they
                // were.
                if (!double.TryParse((this.ctrlUmsatz1.ceUmsatz.Value).ToString(), out dSkontobetrag)) return;

                // Turnover -200 with amount 250 raises this warning and clears the remaining sum;
                // amount 10 instead locks the percent box and shows 190.00.
                if (Math.Abs(_dUmsatz) < dSkontobetrag)
                {
                    e.Result.Message = "Der Skontobetrag ist höher als der Umsatz.";
                    e.Result.State = FieldState.WARNING;
                    this.lblRestbetrag.Text = "";
                    return;
                }
                if (!string.IsNullOrWhiteSpace(this.ctrlUmsatz1.Value))
                {
                    double dProzent = 0;
                    double.TryParse(this.ctrlUmsatz1.Value.ToString(), out dProzent);

                    if (Math.Abs(_dUmsatz) < dProzent)
                        return;

                    this.textBox.Enabled = false;
                    this.lblRestbetrag.Text = (Math.Abs(_dUmsatz) - dSkontobetrag).ToString("F2");
                }
            }
            else
            {
                // An empty amount unlocks the percent box so a percentage can be entered again.
                this.textBox.Enabled = true;
                this.lblRestbetrag.Text = "";
            }
        }
    }
}
