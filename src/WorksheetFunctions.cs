internal sealed class WorksheetFunctions
{
    /// <summary>
    /// Set once by the constructor. Argument evaluation, conversion, value comparison and the amfs
    /// test in every handler go through this object, and DSum also hands it to the
    /// AggregateCollector it creates.
    /// </summary>
    private ExpressionEvaluator evaluator;

    /// <summary>
    /// The evaluator is stored without a null check, so a null here only shows up as a
    /// NullReferenceException on the first handler that evaluates an argument.
    /// </summary>
    public WorksheetFunctions(ExpressionEvaluator evaluator)
    {
        this.evaluator = evaluator;
    }

    /// <summary>
    /// Picks a handler from the code that node.ajzk() returns. Every handler has this same
    /// signature, so its status and result pass straight back to the caller. Three groups of codes
    /// share one handler that switches on ajzk() a second time. An unrecognized code leaves result
    /// null and returns UnknownFunction.
    /// </summary>
    public EvalResult Dispatch(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status;
        switch (node.ajzk())
        {
            case 0:
                status = Count(node, sheet, row, column, out result);
                break;
            case 1:
                status = If(node, sheet, row, column, out result);
                break;
            case 4:
                status = Sum(node, sheet, row, column, out result);
                break;
            case 5:
                status = Average(node, sheet, row, column, out result);
                break;
            case 6:
                status = Min(node, sheet, row, column, out result);
                break;
            case 7:
                status = Max(node, sheet, row, column, out result);
                break;
            case 11:
                status = Npv(node, sheet, row, column, out result);
                break;
            case 12:
                status = StDev(node, sheet, row, column, out result);
                break;
            case 27:
                status = Round(node, sheet, row, column, out result);
                break;
            case 28:
                status = Lookup(node, sheet, row, column, out result);
                break;
            case 29:
                status = Index(node, sheet, row, column, out result);
                break;
            case 30:
                status = Rept(node, sheet, row, column, out result);
                break;
            case 31:
                status = Mid(node, sheet, row, column, out result);
                break;
            case 33:
                status = Value(node, sheet, row, column, out result);
                break;
            case 36:
                status = And(node, sheet, row, column, out result);
                break;
            case 37:
                status = Or(node, sheet, row, column, out result);
                break;
            case 39:
                status = Mod(node, sheet, row, column, out result);
                break;
            case 41:
                status = DSum(node, sheet, row, column, out result);
                break;
            case 46:
                status = Var(node, sheet, row, column, out result);
                break;
            case 56:
                status = Pv(node, sheet, row, column, out result);
                break;
            case 57:
                status = Fv(node, sheet, row, column, out result);
                break;
            case 59:
                status = Pmt(node, sheet, row, column, out result);
                break;
            case 64:
                status = Match(node, sheet, row, column, out result);
                break;
            case 65:
                status = Date(node, sheet, row, column, out result);
                break;
            case 109:
                status = Log(node, sheet, row, column, out result);
                break;
            case 118:
                status = Trim(node, sheet, row, column, out result);
                break;
            case 124:
                status = Find(node, sheet, row, column, out result);
                break;
            case 128:
                status = IsNumber(node, sheet, row, column, out result);
                break;
            case 167:
                status = Ipmt(node, sheet, row, column, out result);
                break;
            case 168:
                status = Ppmt(node, sheet, row, column, out result);
                break;
            case 169:
                status = CountA(node, sheet, row, column, out result);
                break;
            case 193:
                status = StDevP(node, sheet, row, column, out result);
                break;
            case 194:
                status = VarP(node, sheet, row, column, out result);
                break;
            case 197:
                status = Trunc(node, sheet, row, column, out result);
                break;
            case 212:
                status = RoundUp(node, sheet, row, column, out result);
                break;
            case 213:
                status = RoundDown(node, sheet, row, column, out result);
                break;
            case 285:
                status = Floor(node, sheet, row, column, out result);
                break;
            case 288:
                status = Ceiling(node, sheet, row, column, out result);
                break;
            // All seven codes here reach Constant, which switches on ajzk() again. A code added to
            // this group also needs a case there, or Constant returns UnknownFunction.
            case 10:
            case 19:
            case 34:
            case 35:
            case 63:
            case 74:
            case 221:
            {
                status = Constant(node, sheet, row, column, out result);
                break;
            }

            // UnaryFunction repeats this switch and returns ValueError for any argument count
            // other than one. As with Constant, a code added here needs its own case there, or
            // UnknownFunction comes back.
            case 2:
            case 3:
            case 15:
            case 16:
            case 17:
            case 18:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 32:
            case 38:
            case 98:
            case 99:
            case 112:
            case 113:
            case 114:
            case 129:
            case 296:
            case 342:
            case 343:
            {
                status = UnaryFunction(node, sheet, row, column, out result);
                break;
            }

            // TableLookup treats code 102 as a vertical search down the first column. Any other
            // code routed here, 101 included, gets a horizontal search along the first row.
            case 101:
            case 102:
            {
                status = TableLookup(node, sheet, row, column, out result);
                break;
            }

            case 183:
                status = Product(node, sheet, row, column, out result);
                break;
            case 228:
                status = SumProduct(node, sheet, row, column, out result);
                break;
            case 321:
                status = SumSq(node, sheet, row, column, out result);
                break;
            case 336:
                status = Concatenate(node, sheet, row, column, out result);
                break;
            case 344:
                status = Subtotal(node, sheet, row, column, out result);
                break;
            case 345:
                status = SumIf(node, sheet, row, column, out result);
                break;
            case 346:
                status = CountIf(node, sheet, row, column, out result);
                break;
            default:
                result = null;
                status = EvalResult.UnknownFunction;
                break;
        }

        return status;
    }

    /// <summary>
    /// Adds every argument. Zero arguments gives NotAvailable. A failed argument evaluation or cell
    /// read stops the sum and returns that status, whereas Count, Average, Max and Min skip such
    /// failures. Single values and cells go through the one-argument afws, and a null result adds
    /// nothing. Example: the argument 2 and a range whose cells come out of afws as 3, null and 4
    /// give 9.
    /// </summary>
    private EvalResult Sum(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double total = 0d;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            // Any is requested so the value can be checked below. An ArgumentRange is walked cell
            // by cell, and anything else is used as a single value.
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                return status;
            }

            // Ranges are walked area by area. range.xys(a) returns each area, and the area is read
            // with its own row and column counts and 0 as the third xys argument.
            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                value = evaluator.afws(value);
                if (value != null)
                {
                    total += System.Convert.ToDouble(value);
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status != EvalResult.Success)
                            {
                                return status;
                            }

                            value = evaluator.afws(value);
                            if (value != null)
                            {
                                total += System.Convert.ToDouble(value);
                            }
                        }
                    }
                }
            }
        }

        result = total;
        return EvalResult.Success;
    }

    /// <summary>
    /// Multiplies the values, handling arguments and cells as Sum does. hasValue records whether
    /// any value came out of afws non-null. If none did, the call still returns Success but result
    /// stays null rather than 1. Example: 2, 3 and 4 give 24.
    /// </summary>
    private EvalResult Product(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double product = 1d;
        bool hasValue = false;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                return status;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                value = evaluator.afws(value);
                if (value != null)
                {
                    hasValue = true;
                    product *= System.Convert.ToDouble(value);
                }
            }
            else
            {
                // Unlike Sum, the range is not split into areas. The whole range's row and column
                // counts are used for every area, with the loop index a passed as the third xys
                // argument.
                for (int a = 0; a < range.xyu(); a++)
                {
                    for (int r = 0; r < range.xys(); r++)
                    {
                        for (int c = 0; c < range.xyt(); c++)
                        {
                            status = range.xys(r, c, a, out value);
                            if (status != EvalResult.Success)
                            {
                                return status;
                            }

                            value = evaluator.afws(value);
                            if (value != null)
                            {
                                hasValue = true;
                                product *= System.Convert.ToDouble(value);
                            }
                        }
                    }
                }
            }
        }

        // With no non-null value the result stays null, yet the status below is still Success.
        if (hasValue)
        {
            result = product;
        }

        return EvalResult.Success;
    }

    /// <summary>
    /// Computes (1 + rate)^periods. Rates whose magnitude is above 0.5 use Math.Pow, and smaller
    /// ones use Exp(periods · Log(1 + rate)); both give the same value mathematically. Example:
    /// rate 0.05 and periods 10 give about 1.6289, and rate 0 gives exactly 1 for any periods.
    /// </summary>
    private double CompoundFactor(double rate, double periods)
    {
        if (System.Math.Abs(rate) > 0.5)
        {
            return System.Math.Pow(rate + 1d, periods);
        }

        return System.Math.Exp(periods * System.Math.Log(rate + 1d));
    }

    /// <summary>
    /// Computes (1 + rate)^periods − 1. Rates at or below −1 go through Math.Pow, because Math.Log
    /// of a negative number is NaN. Example: rate −2 and periods 2 give Pow(−1, 2) − 1 = 0, where
    /// the Exp/Log form would give NaN.
    /// </summary>
    private double CompoundFactorMinusOne(double rate, double periods)
    {
        if (rate <= -1d)
        {
            return System.Math.Pow(rate + 1d, periods) - 1d;
        }

        return System.Math.Exp(periods * System.Math.Log(rate + 1d)) - 1d;
    }

    /// <summary>
    /// Pv, Fv and Payment call this name for the growth factor; it returns CompoundFactor
    /// unchanged.
    /// </summary>
    private double Growth(double rate, double periods)
    {
        return CompoundFactor(rate, periods);
    }

    /// <summary>
    /// Returns ((1 + rate)^periods − 1) / rate, which equals 1 + (1 + rate) + … up to periods
    /// terms. Rate 0 returns periods directly, because the formula would divide zero by zero.
    /// Example: rate 0.1 and periods 2 give (1.21 − 1) / 0.1 = 2.1, matching 1 + 1.1.
    /// </summary>
    private double AnnuityFactor(double rate, double periods)
    {
        if (rate == 0d)
        {
            return periods;
        }

        return CompoundFactorMinusOne(rate, periods) / rate;
    }

    /// <summary>
    /// Needs at least rate, periods and payment; future value and type default to 0. It solves pv ·
    /// growth + payment · (1 + rate · type) · annuity + fv = 0 for pv. Example: rate 0.1, periods 2
    /// and payment −100 give (0 + 100 · 2.1) / 1.21 ≈ 173.55.
    /// </summary>
    private EvalResult Pv(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() < 3)
        {
            return EvalResult.NotAvailable;
        }

        object value;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        double rate = (double)value;
        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        double periods = (double)value;
        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        double payment = (double)value;
        double futureValue = 0d;
        if (node.ajzf() >= 4)
        {
            status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            futureValue = (double)value;
        }

        double type = 0d;
        if (node.ajzf() >= 5)
        {
            status = evaluator.afws(sheet, node[5], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            // Type is rounded before the check, so 0.4 counts as 0 and 0.6 as 1. Math.Round sends
            // halves to the even neighbour, so 1.5 becomes 2 and is rejected below.
            type = System.Math.Round((double)value);
        }

        if (type != 0d && type != 1d)
        {
            return EvalResult.ValueError;
        }

        double growth = Growth(rate, periods);
        double annuity = AnnuityFactor(rate, periods);
        // A growth factor of 0, as with rate −1 and positive periods, would make the division
        // meaningless, so it is reported as DivisionByZero.
        if (growth == 0d)
        {
            return EvalResult.DivisionByZero;
        }

        result = (-futureValue - payment * (1d + rate * type) * annuity) / growth;
        return EvalResult.Success;
    }

    private EvalResult Fv(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        object value = null;
        double rate, periods, payment;
        if (node.ajzf() < 3)
        {
            return EvalResult.NotAvailable;
        }

        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            rate = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            periods = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            payment = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        double presentValue = 0d;
        if (node.ajzf() > 3)
        {
            status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                presentValue = System.Convert.ToDouble(value);
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        int type = 0;
        // The type argument is read only when the argument count is exactly five. Convert.ToInt32
        // rounds halves to even, then any nonzero integer is set to 1, so 0.4 stays 0 and −3
        // becomes 1.
        if (node.ajzf() == 5)
        {
            status = evaluator.afws(sheet, node[5], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                type = System.Convert.ToInt32(value);
                if (type != 0)
                {
                    type = 1;
                }
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        double growth = Growth(rate, periods);
        double annuity = AnnuityFactor(rate, periods);
        result = -(presentValue * growth + payment * (1d + rate * type) * annuity);
        return EvalResult.Success;
    }

    /// <summary>
    /// The rate comes first, followed by any mix of values and ranges. Their non-null values are
    /// discounted in the order they are read. factor is multiplied by 1 / (1 + rate) before each
    /// value is added, so the first value is already discounted by one period. Example: rate 0.1
    /// with 110 and 121 gives 110/1.1 + 121/1.21 = 200.
    /// </summary>
    private EvalResult Npv(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        object value;
        double total = 0d;
        if (node.ajzf() < 2)
        {
            return EvalResult.NotAvailable;
        }

        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        double rate = (double)value;
        // Rate −1 would make the discount 1/0, so it is rejected before any cash flow is read.
        if (rate == -1d)
        {
            return EvalResult.DivisionByZero;
        }

        double factor = 1d;
        double discount = 1d / (1d + rate);
        int count = node.ajzf();
        // Cash flows are read from argument 2 onward. A range contributes its cells area by area
        // and row by row, so their position in the range decides how far each is discounted. A
        // null value does not advance factor, and a failed read aborts with its status.
        for (int i = 2; i <= count; i++)
        {
            status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                return status;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                value = evaluator.afws(value);
                if (value != null)
                {
                    factor *= discount;
                    total += System.Convert.ToDouble(value) * factor;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status != EvalResult.Success)
                            {
                                return status;
                            }

                            value = evaluator.afws(value);
                            if (value != null)
                            {
                                factor *= discount;
                                total += System.Convert.ToDouble(value) * factor;
                            }
                        }
                    }
                }
            }
        }

        result = total;
        return EvalResult.Success;
    }

    /// <summary>
    /// Returns the principal part of one period's payment: the full level payment from Payment
    /// minus the interest part from InterestPayment. It takes four to six arguments: rate, period,
    /// periods, pv, and optional fv and type. Example: rate 0.1, period 1, periods 2 and pv 1000
    /// give −576.19 − (−100) = −476.19.
    /// </summary>
    private EvalResult Ppmt(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        double rate, period, periods, presentValue;
        if (node.ajzf() < 4 || node.ajzf() > 6)
        {
            return EvalResult.NotAvailable;
        }

        value = null;
        status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            rate = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            period = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            periods = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            presentValue = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        double futureValue = 0d;
        if (node.ajzf() >= 5)
        {
            status = evaluator.afws(sheet, node[5], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                futureValue = System.Convert.ToDouble(value);
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        int type = 0;
        if (node.ajzf() >= 6)
        {
            status = evaluator.afws(sheet, node[6], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                type = System.Convert.ToInt32(value);
                if (type != 0)
                {
                    type = 1;
                }
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        // period must satisfy 1 ≤ period < periods + 1. For periods 12, any value from 1 up to but
        // not including 13 is accepted, fractions included.
        if (period < 1d || period >= periods + 1d)
        {
            return EvalResult.ValueError;
        }

        // Exceptions from the helpers become statuses: DivideByZeroException gives DivisionByZero
        // and any other exception gives ConversionFailed. In both cases result stays null.
        try
        {
            double payment = Payment(rate, periods, presentValue, futureValue, type);
            double interest = InterestPayment(rate, period, periods, presentValue, futureValue, type);
            result = payment - interest;
        }
        catch (System.DivideByZeroException)
        {
            status = EvalResult.DivisionByZero;
        }
        catch (System.Exception)
        {
            status = EvalResult.ConversionFailed;
        }

        return status;
    }

    /// <summary>
    /// Returns the level payment per period for rate, periods, pv, and optional fv and type (three
    /// to five arguments), computed by Payment. Example: rate 0, periods 12 and pv 1200 give −100,
    /// because growth is 1 and the annuity factor is 12.
    /// </summary>
    private EvalResult Pmt(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        double rate, periods, presentValue;
        if (node.ajzf() < 3 || node.ajzf() > 5)
        {
            return EvalResult.NotAvailable;
        }

        value = null;
        status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            rate = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            periods = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            presentValue = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        double futureValue = 0d;
        if (node.ajzf() >= 4)
        {
            status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                futureValue = System.Convert.ToDouble(value);
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        int type = 0;
        if (node.ajzf() >= 5)
        {
            status = evaluator.afws(sheet, node[5], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                type = System.Convert.ToInt32(value);
                if (type != 0)
                {
                    type = 1;
                }
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        try
        {
            result = Payment(rate, periods, presentValue, futureValue, type);
        }
        catch (System.DivideByZeroException)
        {
            status = EvalResult.DivisionByZero;
        }
        catch (System.Exception)
        {
            status = EvalResult.ConversionFailed;
        }

        return status;
    }

    /// <summary>
    /// Returns the interest part of one period's payment. It takes the same arguments and applies
    /// the same period range check as Ppmt, and the result is InterestPayment alone. Example: rate
    /// 0.1, period 2, periods 2 and pv 1000 give about −52.38.
    /// </summary>
    private EvalResult Ipmt(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        double rate, period, periods, presentValue;
        if (node.ajzf() < 4 || node.ajzf() > 6)
        {
            return EvalResult.NotAvailable;
        }

        value = null;
        status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            rate = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            period = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            periods = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            presentValue = System.Convert.ToDouble(value);
        }
        catch
        {
            return EvalResult.ConversionFailed;
        }

        double futureValue = 0d;
        if (node.ajzf() >= 5)
        {
            status = evaluator.afws(sheet, node[5], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                futureValue = System.Convert.ToDouble(value);
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        int type = 0;
        if (node.ajzf() >= 6)
        {
            status = evaluator.afws(sheet, node[6], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                type = System.Convert.ToInt32(value);
                if (type != 0)
                {
                    type = 1;
                }
            }
            catch
            {
                return EvalResult.ConversionFailed;
            }
        }

        // The same bound as in Ppmt: a period below 1, or at or beyond periods + 1, is ValueError
        // before any interest is computed.
        if (period < 1d || period >= periods + 1d)
        {
            return EvalResult.ValueError;
        }

        try
        {
            double interest = InterestPayment(rate, period, periods, presentValue, futureValue, type);
            result = interest;
        }
        catch (System.DivideByZeroException)
        {
            status = EvalResult.DivisionByZero;
        }
        catch (System.Exception)
        {
            status = EvalResult.ConversionFailed;
        }

        return status;
    }

    /// <summary>
    /// Solves pv · growth + payment · (1 + rate · type) · annuity + fv = 0 for payment, the same
    /// relation Pv and Fv use. Example: rate 0.1, periods 2, pv 1000, fv 0 and type 0 give −1210 /
    /// 2.1 ≈ −576.19. Type 1 multiplies the denominator by 1.1, giving −1210 / 2.31 ≈ −523.81.
    /// </summary>
    private double Payment(double rate, double periods, double presentValue, double futureValue, int type)
    {
        double growth = Growth(rate, periods);
        double annuity = AnnuityFactor(rate, periods);
        return (-presentValue * growth - futureValue) / ((1d + rate * type) * annuity);
    }

    /// <summary>
    /// Returns the interest for one period. It takes the balance before that period, which is pv
    /// grown over period − 1 periods plus the type-0 payments grown likewise, multiplies it by rate
    /// and negates it. Type 1 divides the result by 1 + rate and charges no interest in its first
    /// period. Example: rate 0.1, periods 2 and pv 1000 give −(1000 · 1 · 0.1) = −100 for period 1
    /// and −(1000 · 1.1 · 0.1 − 576.19 · 0.1) ≈ −52.38 for period 2.
    /// </summary>
    private double InterestPayment(double rate, double period, double periods, double presentValue, double futureValue, int type)
    {
        double interest;
        if (type == 1 && period < 2d)
        {
            interest = 0d;
        }
        else
        {
            // The payment here is always the type-0 payment. The type-1 adjustment is applied
            // once, by the division below.
            double payment = Payment(rate, periods, presentValue, futureValue, 0);
            interest = -(presentValue * CompoundFactor(rate, period - 1d) * rate + payment * CompoundFactorMinusOne(rate, period - 1d));
        }

        if (type == 1)
        {
            interest /= 1d + rate;
        }

        return interest;
    }

    /// <summary>
    /// Appends each argument, evaluated as Text, in order. At the first failed argument the loop
    /// stops and that status is returned, while result still holds the text built so far, so
    /// callers must look at the status, not the result. A null text appends nothing, because string
    /// concatenation treats null as empty.
    /// </summary>
    private EvalResult Concatenate(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        string text = string.Empty;
        EvalResult status = EvalResult.Success;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Text);
            if (status != EvalResult.Success)
            {
                break;
            }

            text += (string)value;
        }

        result = text;
        return status;
    }

    /// <summary>
    /// Walks the arguments as Sum does but squares each non-null value before adding it. Example:
    /// 3, −4 and a null give 25. A failed argument or cell read returns its status with result
    /// null.
    /// </summary>
    private EvalResult SumSq(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double total = 0d;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                result = null;
                return status;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                value = evaluator.afws(value);
                if (value != null)
                {
                    double number = System.Convert.ToDouble(value);
                    total += number * number;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status != EvalResult.Success)
                            {
                                result = null;
                                return status;
                            }

                            value = evaluator.afws(value);
                            if (value != null)
                            {
                                double number = System.Convert.ToDouble(value);
                                total += number * number;
                            }
                        }
                    }
                }
            }
        }

        result = total;
        return EvalResult.Success;
    }

    /// <summary>
    /// Splits a criterion into an operator and an operand. A criterion that afwu rejects is kept as
    /// it is, with Equal. One that afwu accepts is cast to string, and a leading =, &gt;, &gt;=,
    /// &lt;, &lt;= or &lt;&gt; is removed. The remaining text is offered to afws as a Number: on
    /// success the operand is the converted value, otherwise it is the stripped text. Example:
    /// "&gt;=10" yields GreaterOrEqual with the number from "10". The method always returns
    /// Success.
    /// </summary>
    private EvalResult ParseCriteria(object criteria, out CriteriaOperator op, out object operand)
    {
        op = CriteriaOperator.Equal;
        operand = criteria;
        string text = string.Empty;
        if (ExpressionEvaluator.afwu(criteria))
        {
            text = criteria as string;
            if (text.Length > 0)
            {
                switch (text[0])
                {
                    case '=':
                        op = CriteriaOperator.Equal;
                        text = text.Substring(1, text.Length - 1);
                        break;
                    case '>':
                        // The two-character forms are checked before the one-character ones, so
                        // ">=5" becomes GreaterOrEqual with "5" rather than Greater with "=5".
                        if (text.Length > 1 && text[1] == '=')
                        {
                            op = CriteriaOperator.GreaterOrEqual;
                            text = text.Substring(2, text.Length - 2);
                        }
                        else
                        {
                            op = CriteriaOperator.Greater;
                            text = text.Substring(1, text.Length - 1);
                        }

                        break;
                    case '<':
                        // After '<', a following '=' gives LessOrEqual and a following '>' gives
                        // NotEqual. A lone '<', or '<' followed by anything else, is Less with one
                        // character removed.
                        if (text.Length > 1 && text[1] == '=')
                        {
                            op = CriteriaOperator.LessOrEqual;
                            text = text.Substring(2, text.Length - 2);
                        }
                        else if (text.Length > 1 && text[1] == '>')
                        {
                            op = CriteriaOperator.NotEqual;
                            text = text.Substring(2, text.Length - 2);
                        }
                        else
                        {
                            op = CriteriaOperator.Less;
                            text = text.Substring(1, text.Length - 1);
                        }

                        break;
                }
            }

            // An empty remainder, as from a criterion of just ">", is still offered to the number
            // conversion. If that conversion fails, the operand is the empty string.
            object parsed = text;
            EvalResult status = evaluator.afws(ref parsed, ArgumentKind.Number);
            operand = status == EvalResult.Success ? parsed : text;
        }

        return EvalResult.Success;
    }

    /// <summary>
    /// Takes two or three arguments: a test range, a criterion, and an optional sum range that
    /// defaults to the test range. Cells are paired by row and column, and only the overlap of the
    /// two ranges is visited, with 0 as the third xys argument. Example: test cells 5, 12 and 20
    /// with "&gt;10" and sum cells 1, 2 and 3 give 5.
    /// </summary>
    private EvalResult SumIf(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double total = 0d;
        object value;
        ArgumentRange range, sumRange;
        if (node.ajzf() != 2 && node.ajzf() != 3)
        {
            return EvalResult.NotAvailable;
        }

        // Argument 1 must come back as an ArgumentRange; a plain value is ValueError.
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        range = value as ArgumentRange;
        if (range == null)
        {
            return EvalResult.ValueError;
        }

        if (node.ajzf() == 3)
        {
            status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Reference);
            if (status != EvalResult.Success)
            {
                return status;
            }

            sumRange = value as ArgumentRange;
            if (sumRange == null)
            {
                return EvalResult.ValueError;
            }
        }
        else
        {
            sumRange = range;
        }

        // The criterion is argument 2 but is evaluated after both ranges. An error in it still
        // aborts before any cell is read.
        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }

        CriteriaOperator op;
        object operand;
        ParseCriteria(value, out op, out operand);
        int rows = range.xys();
        int columns = range.xyt();
        // Both counts are clamped to the smaller range, so a shorter sum range is never read past
        // its end. Example: a 10-row test range with a 4-row sum range visits only rows 0 to 3.
        if (rows > sumRange.xys())
        {
            rows = sumRange.xys();
        }

        if (columns > sumRange.xyt())
        {
            columns = sumRange.xyt();
        }

        for (int r = 0; r < rows; r++)
        {
            for (int c = 0; c < columns; c++)
            {
                object cell;
                status = range.xys(r, c, 0, out cell);
                if (status == EvalResult.Success)
                {
                    status = evaluator.afws(ref cell, ArgumentKind.Value);
                }

                // A test cell that fails to read or to evaluate as a Value is skipped without
                // affecting the status returned.
                if (status != EvalResult.Success)
                {
                    continue;
                }

                object sumValue;
                status = sumRange.xys(r, c, 0, out sumValue);
                if (status == EvalResult.Success)
                {
                    status = evaluator.afws(ref sumValue, ArgumentKind.Value);
                }

                // A null sum cell cannot add anything, so it is skipped before the criterion is
                // compared.
                if (status != EvalResult.Success || sumValue == null)
                {
                    continue;
                }

                bool matches = true;
                if (op != CriteriaOperator.None)
                {
                    try
                    {
                        // afws(cell, operand) returns a signed comparison, and its sign selects
                        // the outcome for each operator. Any exception from the comparison counts
                        // as no match instead of failing the whole sum.
                        int comparison = evaluator.afws(cell, operand);
                        switch (op)
                        {
                            case CriteriaOperator.Equal:
                                matches = comparison == 0;
                                break;
                            case CriteriaOperator.NotEqual:
                                matches = comparison != 0;
                                break;
                            case CriteriaOperator.Less:
                                matches = comparison < 0;
                                break;
                            case CriteriaOperator.Greater:
                                matches = comparison > 0;
                                break;
                            case CriteriaOperator.GreaterOrEqual:
                                matches = comparison >= 0;
                                break;
                            case CriteriaOperator.LessOrEqual:
                                matches = comparison <= 0;
                                break;
                        }
                    }
                    catch
                    {
                        matches = false;
                    }
                }

                if (matches)
                {
                    sumValue = evaluator.afws(sumValue);
                    if (sumValue != null)
                    {
                        total += System.Convert.ToDouble(sumValue);
                    }
                }
            }
        }

        result = total;
        return EvalResult.Success;
    }

    /// <summary>
    /// Counts the cells of the range in argument 1 that meet the criterion in argument 2, using the
    /// same ParseCriteria and comparison rules as SumIf. It needs exactly two arguments. The count
    /// is a double, so the result is a boxed double, while Count and CountA return a boxed uint.
    /// Example: cells "a", "b" and "a" with criterion "a" give 2.
    /// </summary>
    private EvalResult CountIf(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double count = 0d;
        object value;
        if (node.ajzf() != 2)
        {
            return EvalResult.NotAvailable;
        }

        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        ArgumentRange range = value as ArgumentRange;
        if (range == null)
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }

        CriteriaOperator op;
        object operand;
        ParseCriteria(value, out op, out operand);
        // The range is read with 0 as the third xys argument. Cells that fail to read or evaluate
        // are neither counted nor reported.
        for (int r = 0; r < range.xys(); r++)
        {
            for (int c = 0; c < range.xyt(); c++)
            {
                object cell;
                status = range.xys(r, c, 0, out cell);
                if (status == EvalResult.Success)
                {
                    status = evaluator.afws(ref cell, ArgumentKind.Value);
                }

                if (status != EvalResult.Success)
                {
                    continue;
                }

                bool matches = true;
                if (op != CriteriaOperator.None)
                {
                    try
                    {
                        int comparison = evaluator.afws(cell, operand);
                        switch (op)
                        {
                            case CriteriaOperator.Equal:
                                matches = comparison == 0;
                                break;
                            case CriteriaOperator.NotEqual:
                                matches = comparison != 0;
                                break;
                            case CriteriaOperator.Less:
                                matches = comparison < 0;
                                break;
                            case CriteriaOperator.Greater:
                                matches = comparison > 0;
                                break;
                            case CriteriaOperator.GreaterOrEqual:
                                matches = comparison >= 0;
                                break;
                            case CriteriaOperator.LessOrEqual:
                                matches = comparison <= 0;
                                break;
                        }
                    }
                    catch
                    {
                        matches = false;
                    }
                }

                if (matches)
                {
                    count++;
                }
            }
        }

        result = count;
        return EvalResult.Success;
    }

    /// <summary>
    /// Counts the values for which amfs returns true, across plain arguments and every cell of
    /// every area. A failed argument or cell read is skipped rather than returned, so the method
    /// returns Success whenever it has at least one argument. The count is a uint and is returned
    /// boxed as one.
    /// </summary>
    private EvalResult Count(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        uint count = 0u;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                // Only the amfs test decides; the value itself is not converted or changed.
                if (evaluator.amfs(value))
                {
                    count++;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success && evaluator.amfs(value))
                            {
                                count++;
                            }
                        }
                    }
                }
            }
        }

        result = count;
        return EvalResult.Success;
    }

    /// <summary>
    /// Works like Count but counts every value that is not null, whatever amfs would say about it.
    /// Example: a range with 1, null and "x" counts 2. Failed arguments and cell reads are skipped.
    /// </summary>
    private EvalResult CountA(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        uint count = 0u;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                if (value != null)
                {
                    count++;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success && value != null)
                            {
                                count++;
                            }
                        }
                    }
                }
            }
        }

        result = count;
        return EvalResult.Success;
    }

    /// <summary>
    /// Sums and counts only the values for which amfs is true, after passing each through the
    /// one-argument afws. Failed arguments and cell reads are skipped. Example: 2 and 4 plus one
    /// value that amfs rejects give 6 / 2 = 3. When no value qualifies, count stays 0 and the
    /// result is DivisionByZero.
    /// </summary>
    private EvalResult Average(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double total = 0d;
        uint count = 0u;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                if (evaluator.amfs(value))
                {
                    value = evaluator.afws(value);
                    total += System.Convert.ToDouble(value);
                    count++;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success)
                            {
                                if (evaluator.amfs(value))
                                {
                                    value = evaluator.afws(value);
                                    total += System.Convert.ToDouble(value);
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
        }

        try
        {
            if (count == 0u)
            {
                return EvalResult.DivisionByZero;
            }

            // count is a uint and is converted to double for the division, so a total of 7 over 2
            // values gives 3.5.
            result = total / count;
        }
        catch
        {
            return EvalResult.ValueError;
        }

        return EvalResult.Success;
    }

    /// <summary>
    /// Sample standard deviation, computed by Dispersion with variance and population both false.
    /// </summary>
    private EvalResult StDev(FormulaNode node, int sheet, int row, int column, out object result)
    {
        return Dispersion(false, false, node, sheet, row, column, out result);
    }

    /// <summary>
    /// Population standard deviation: Dispersion divides by the full count.
    /// </summary>
    private EvalResult StDevP(FormulaNode node, int sheet, int row, int column, out object result)
    {
        return Dispersion(false, true, node, sheet, row, column, out result);
    }

    /// <summary>
    /// Sample variance: Dispersion divides by count − 1 and skips the square root.
    /// </summary>
    private EvalResult Var(FormulaNode node, int sheet, int row, int column, out object result)
    {
        return Dispersion(true, false, node, sheet, row, column, out result);
    }

    /// <summary>
    /// Population variance: Dispersion divides by count and skips the square root.
    /// </summary>
    private EvalResult VarP(FormulaNode node, int sheet, int row, int column, out object result)
    {
        return Dispersion(true, true, node, sheet, row, column, out result);
    }

    /// <summary>
    /// Shared engine for the four dispersion handlers. It folds each value into a running mean, so
    /// no second pass over the values is needed. Only values for which amfs is true take part, and
    /// failed arguments or cell reads are skipped. The divisor is count for a population and count
    /// − 1 otherwise, and the square root is taken unless variance is set.
    /// </summary>
    private EvalResult Dispersion(bool variance, bool population, FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        object value;
        double number;
        EvalResult status = EvalResult.Success;
        double mean = 0d;
        double newMean = 0d;
        double sumOfSquares = 0d;
        int count = 0;
        double delta;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                if (evaluator.amfs(value))
                {
                    value = evaluator.afws(value);
                    number = System.Convert.ToDouble(value);
                    // The new mean weights the old mean by count / (count + 1) and adds x / (count
                    // + 1), and the sum of squared deviations grows by count · delta² + (x −
                    // newMean)². Example for 2 then 4: the first step gives mean 2 and sum 0. The
                    // second gives newMean 3, delta 1 and sum 0 + 1 + 1 = 2, so the variance is 2
                    // as a sample and 1 as a population.
                    newMean = mean * ((double)count / (count + 1)) + number / (count + 1);
                    delta = newMean - mean;
                    sumOfSquares = sumOfSquares + count * delta * delta + (number - newMean) * (number - newMean);
                    mean = newMean;
                    count++;
                }
            }
            else
            {
                // As in Product, the range is walked with the whole range's row and column counts
                // and the loop index a as the third xys argument, not area by area as in Sum.
                for (int a = 0; a < range.xyu(); a++)
                {
                    for (int r = 0; r < range.xys(); r++)
                    {
                        for (int c = 0; c < range.xyt(); c++)
                        {
                            status = range.xys(r, c, a, out value);
                            if (status == EvalResult.Success)
                            {
                                if (evaluator.amfs(value))
                                {
                                    value = evaluator.afws(value);
                                    number = System.Convert.ToDouble(value);
                                    newMean = mean * ((double)count / (count + 1)) + number / (count + 1);
                                    delta = newMean - mean;
                                    sumOfSquares = sumOfSquares + count * delta * delta + (number - newMean) * (number - newMean);
                                    mean = newMean;
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
        }

        // status holds whatever the last argument evaluation or cell read produced. Earlier
        // failures were skipped, but if the final one failed, that status is returned with result
        // null.
        if (status == EvalResult.Success)
        {
            // A population needs at least one value and a sample at least two, otherwise the
            // divisor would be zero. Example: a single value gives DivisionByZero for the sample
            // forms but 0 for the population forms.
            if (count < 1 && population || count < 2 && !population)
            {
                return EvalResult.DivisionByZero;
            }

            if (variance)
            {
                result = sumOfSquares / (count - (population ? 0 : 1));
            }
            else
            {
                result = System.Math.Sqrt(sumOfSquares / (count - (population ? 0 : 1)));
            }
        }

        return status;
    }

    /// <summary>
    /// Returns the largest value that afws converts as a Number, over plain arguments and every
    /// cell. Values that fail conversion and failed reads are skipped. found makes the first
    /// converted value the starting maximum, so −5 and −3 give −3 rather than 0. When nothing
    /// converts, the result is the initial 0 with Success.
    /// </summary>
    private EvalResult Max(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double max = 0d;
        bool found = false;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                // Each plain value is converted in place. A conversion failure only skips that
                // value; it is never returned as the status.
                status = evaluator.afws(ref value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    double number = System.Convert.ToDouble(value);
                    if (!found || max < number)
                    {
                        max = number;
                        found = true;
                    }
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success)
                            {
                                status = evaluator.afws(ref value, ArgumentKind.Number);
                            }

                            if (status == EvalResult.Success)
                            {
                                double number = System.Convert.ToDouble(value);
                                if (!found || max < number)
                                {
                                    max = number;
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        result = max;
        return EvalResult.Success;
    }

    /// <summary>
    /// Mirrors Max with the comparison reversed. Example: 5 and 3 give 3, and input with no
    /// convertible value gives 0 with Success.
    /// </summary>
    private EvalResult Min(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double min = 0d;
        bool found = false;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                status = evaluator.afws(ref value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    double number = System.Convert.ToDouble(value);
                    if (!found || min > number)
                    {
                        min = number;
                        found = true;
                    }
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success)
                            {
                                status = evaluator.afws(ref value, ArgumentKind.Number);
                            }

                            if (status == EvalResult.Success)
                            {
                                double number = System.Convert.ToDouble(value);
                                if (!found || min > number)
                                {
                                    min = number;
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        result = min;
        return EvalResult.Success;
    }

    /// <summary>
    /// Computes the logical AND of every value that afws converts as Logical. Null arguments, null
    /// cells, failed reads and failed conversions are skipped. After each argument, once a false
    /// has been seen, the loop stops, so later arguments are never evaluated. If nothing converted,
    /// the result is ValueError rather than true. Example: true, null and false give false.
    /// </summary>
    private EvalResult And(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        bool outcome = true;
        bool hasValue = false;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            // A null argument is skipped before any conversion, so it neither sets hasValue nor
            // changes outcome.
            if (status != EvalResult.Success || value == null)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                status = evaluator.afws(ref value, ArgumentKind.Logical);
                if (status == EvalResult.Success)
                {
                    outcome = outcome && (bool)value;
                    hasValue = true;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success && value != null)
                            {
                                status = evaluator.afws(ref value, ArgumentKind.Logical);
                                if (status == EvalResult.Success)
                                {
                                    outcome = outcome && (bool)value;
                                    hasValue = true;
                                }
                            }
                        }
                    }
                }
            }

            // The early exit is checked only between arguments. A range is always read to its last
            // cell, even after a false cell.
            if (hasValue && !outcome)
            {
                break;
            }
        }

        if (hasValue)
        {
            result = outcome;
            return EvalResult.Success;
        }

        result = null;
        return EvalResult.ValueError;
    }

    /// <summary>
    /// Mirrors And for OR. It stops after the first argument that leaves outcome true and returns
    /// ValueError when no value converted. Example: null, false and true give true, and arguments
    /// after that true are not evaluated.
    /// </summary>
    private EvalResult Or(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        bool outcome = false;
        bool hasValue = false;
        if (node.ajzf() == 0)
        {
            return EvalResult.NotAvailable;
        }

        for (int i = 1; i <= node.ajzf(); i++)
        {
            object value;
            EvalResult status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success || value == null)
            {
                continue;
            }

            ArgumentRange range = value as ArgumentRange;
            if (range == null)
            {
                status = evaluator.afws(ref value, ArgumentKind.Logical);
                if (status == EvalResult.Success)
                {
                    outcome = outcome || (bool)value;
                    hasValue = true;
                }
            }
            else
            {
                for (int a = 0; a < range.xyu(); a++)
                {
                    ArgumentRange area = range.xys(a);
                    for (int r = 0; r < area.xys(); r++)
                    {
                        for (int c = 0; c < area.xyt(); c++)
                        {
                            status = area.xys(r, c, 0, out value);
                            if (status == EvalResult.Success && value != null)
                            {
                                status = evaluator.afws(ref value, ArgumentKind.Logical);
                                if (status == EvalResult.Success)
                                {
                                    outcome = outcome || (bool)value;
                                    hasValue = true;
                                }
                            }
                        }
                    }
                }
            }

            if (hasValue && outcome)
            {
                break;
            }
        }

        if (hasValue)
        {
            result = outcome;
            return EvalResult.Success;
        }

        result = null;
        return EvalResult.ValueError;
    }

    /// <summary>
    /// Takes two or three arguments. The condition is evaluated as Logical, and then only the
    /// chosen branch is evaluated, so an error in the other branch never appears. A branch node
    /// whose ajzi() reports ElementType.MissingArgument yields 0. With no third argument, a false
    /// condition yields false. A failed condition returns its status with result null.
    /// </summary>
    private EvalResult If(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() < 2 || node.ajzf() > 3)
        {
            return EvalResult.ValueError;
        }

        object condition;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out condition, ArgumentKind.Logical);
        if (status == EvalResult.Success)
        {
            if ((bool)condition)
            {
                if (node[2].ajzi() == ElementType.MissingArgument)
                {
                    result = 0;
                }
                else
                {
                    status = evaluator.afws(sheet, node[2], row, column, out result, ArgumentKind.Any);
                }
            }
            else if (node.ajzf() > 2)
            {
                if (node[3].ajzi() == ElementType.MissingArgument)
                {
                    result = 0;
                }
                else
                {
                    status = evaluator.afws(sheet, node[3], row, column, out result, ArgumentKind.Any);
                }
            }
            else
            {
                result = false;
            }
        }

        return status;
    }

    /// <summary>
    /// MOD. The result takes the sign of the divisor, so −7 mod 3 gives 2. A zero divisor is
    /// turned into DivisionByZero through the throw and catch below.
    /// </summary>
    private EvalResult Mod(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object divisorValue = null;
        // The divisor is evaluated only if the number succeeded, and the first failure is returned
        // with result null.
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out divisorValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double divisor = System.Convert.ToDouble(divisorValue);
            try
            {
                if (divisor == 0d)
                {
                    throw new System.Exception(StringTable.GetString2(1268173314));
                }

                // Example with a negative divisor: 7 mod −3 is 7 − (−3) · Floor(−2.33…) = 7 − 9 =
                // −2.
                result = number - divisor * System.Math.Floor(number / divisor);
            }
            catch
            {
                result = null;
                return EvalResult.DivisionByZero;
            }
        }

        return status;
    }

    /// <summary>
    /// Takes one or two arguments; digits defaults to 0. TruncateDigits cuts toward zero at the
    /// given decimal place, so 3.789 with 2 gives 3.78 and −3.789 gives −3.78. Negative digits cut
    /// to the left of the point, so 1234.5 with −2 gives 1200. Exceptions from the helper become
    /// ConversionFailed.
    /// </summary>
    private EvalResult Trunc(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() > 2 || node.ajzf() < 1)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object digitsValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            if (node.ajzf() == 2)
            {
                status = evaluator.afws(sheet, node[2], row, column, out digitsValue, ArgumentKind.Number);
            }
            else
            {
                digitsValue = 0;
            }
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double digits = System.Convert.ToDouble(digitsValue);
            try
            {
                result = TruncateDigits(number, digits);
            }
            catch
            {
                result = null;
                return EvalResult.ConversionFailed;
            }
        }

        return status;
    }

    private EvalResult Value(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 1)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            if (value == null)
            {
                result = null;
            }
            else
            {
                try
                {
                    double number = System.Convert.ToDouble(value);
                    result = number;
                }
                catch
                {
                    result = null;
                    return EvalResult.ConversionFailed;
                }
            }
        }

        return status;
    }

    /// <summary>
    /// The argument is requested as a Value, so an error in evaluating it is returned as the status
    /// rather than turned into false. Null gives false, and any other value gives whatever amfs
    /// returns.
    /// </summary>
    private EvalResult IsNumber(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 1)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Value);
        if (status == EvalResult.Success)
        {
            if (value == null)
            {
                result = false;
            }
            else
            {
                result = evaluator.amfs(value);
            }
        }

        return status;
    }

    private EvalResult Log(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        double number, logBase;
        if (node.ajzf() < 1 || node.ajzf() > 2)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            number = System.Convert.ToDouble(value);
        }
        catch
        {
            result = null;
            return EvalResult.ConversionFailed;
        }

        if (node.ajzf() == 2)
        {
            object baseValue = null;
            status = evaluator.afws(sheet, node[2], row, column, out baseValue, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                logBase = System.Convert.ToDouble(baseValue);
            }
            catch
            {
                result = null;
                return EvalResult.ConversionFailed;
            }
        }
        else
        {
            logBase = 10d;
        }

        try
        {
            result = System.Math.Log(number, logBase);
        }
        catch
        {
            result = null;
            return EvalResult.NumError;
        }

        return status;
    }

    /// <summary>
    /// Takes exactly one argument as Text, and null stays null. Otherwise String.Trim removes
    /// leading and trailing white space, and then one StringTable entry is replaced by another.
    /// </summary>
    private EvalResult Trim(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 1)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
        if (status == EvalResult.Success)
        {
            if (value == null)
            {
                result = null;
            }
            else
            {
                string text = (string)value;
                text = text.Trim();
                // Replace runs again for as long as IndexOf still finds the first table string, so
                // the returned text contains no occurrence of it once the loop exits.
                while (text.IndexOf(StringTable.GetString2(1267864029)) >= 0)
                {
                    text = text.Replace(StringTable.GetString2(1267864029), StringTable.GetString2(1267884061));
                }

                result = text;
            }
        }

        return status;
    }

    /// <summary>
    /// Takes exactly three arguments: text, a 1-based start and a length. A start below 1 or a
    /// negative length is ValueError. A zero length or a start past the end gives an empty string,
    /// and a length running past the end is cut. Example: "abcdef" with start 3 and length 10
    /// clamps the length to 6 − 3 + 1 = 4 and gives "cdef".
    /// </summary>
    private EvalResult Mid(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 3)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
        string text = string.Empty;
        if (status == EvalResult.Success)
        {
            if (value == null)
            {
                text = string.Empty;
            }
            else
            {
                text = (string)value;
            }
        }

        int start = 0;
        int length = 0;
        // If the text argument failed, status is no longer Success and every later step is
        // skipped, so that status is returned with result null.
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                // Convert.ToInt32 rounds halves to even, so a start of 2.5 becomes 2 and 3.5
                // becomes 4. A value outside int range throws and gives ValueError.
                start = System.Convert.ToInt32(value);
            }
            catch
            {
                return EvalResult.ValueError;
            }
        }

        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                length = System.Convert.ToInt32(value);
            }
            catch
            {
                return EvalResult.ValueError;
            }
        }

        if (status == EvalResult.Success)
        {
            if (start < 1)
            {
                return EvalResult.ValueError;
            }

            if (length < 0)
            {
                return EvalResult.ValueError;
            }

            if (length == 0 || start > text.Length)
            {
                result = string.Empty;
            }
            else
            {
                if (start + length - 1 > text.Length)
                {
                    length = text.Length - start + 1;
                }

                result = text.Substring(start - 1, length);
            }
        }

        return status;
    }

    /// <summary>
    /// Takes two or three arguments: the text to find, the text to search, and an optional 1-based
    /// start that defaults to 1. Null texts count as empty. The start must lie between 1 and the
    /// searched text's length, so a search in empty text is ValueError. The result is 1-based: "c"
    /// in "abcabc" from 4 is found at index 5 and gives 6.
    /// </summary>
    private EvalResult Find(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() < 2 || node.ajzf() > 3)
        {
            return EvalResult.ValueError;
        }

        object value = null;
        string findText = string.Empty;
        string withinText = string.Empty;
        int start = 1;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
        if (status == EvalResult.Success)
        {
            if (value != null)
            {
                findText = (string)value;
            }
        }

        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Text);
            if (status == EvalResult.Success)
            {
                if (value != null)
                {
                    withinText = (string)value;
                }
            }
        }

        if (status == EvalResult.Success && node.ajzf() == 3)
        {
            status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                start = System.Convert.ToInt32(value);
            }
            catch
            {
                return EvalResult.ValueError;
            }
        }

        if (status == EvalResult.Success)
        {
            if (start < 1)
            {
                return EvalResult.ValueError;
            }

            if (start > withinText.Length)
            {
                return EvalResult.ValueError;
            }

            // An empty search text gives 1, whatever the start was, once the start checks above
            // have passed.
            if (findText == string.Empty)
            {
                result = 1;
            }
            else
            {
                // String.IndexOf(string, int) compares using the current culture, so the match is
                // case-sensitive and culture-aware rather than ordinal. The start is converted to
                // the 0-based index it expects.
                int position = withinText.IndexOf(findText, start - 1);
                if (position < 0)
                {
                    return EvalResult.ValueError;
                }

                result = position + 1;
            }
        }

        return status;
    }

    /// <summary>
    /// Takes exactly two arguments. RoundDigits scales by a power of ten, rounds halves away from
    /// zero with a small tolerance for representation error, and scales back. Example: 2.5 with 0
    /// gives 3, −2.5 gives −3, and 1234.567 with −2 gives 1200. Exceptions from the helper become
    /// ConversionFailed.
    /// </summary>
    private EvalResult Round(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object digitsValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out digitsValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double digits = System.Convert.ToDouble(digitsValue);
            try
            {
                result = RoundDigits(number, digits);
            }
            catch
            {
                result = null;
                return EvalResult.ConversionFailed;
            }
        }

        return status;
    }

    /// <summary>
    /// Has the same shape as Round but always rounds away from zero. Example: 3.21 with 1 gives
    /// 3.3, and −3.21 gives −3.3.
    /// </summary>
    private EvalResult RoundUp(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object digitsValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out digitsValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double digits = System.Convert.ToDouble(digitsValue);
            try
            {
                result = RoundUpDigits(number, digits);
            }
            catch
            {
                result = null;
                return EvalResult.ConversionFailed;
            }
        }

        return status;
    }

    /// <summary>
    /// Has the same shape as Round but rounds toward zero through TruncateDigits. Example: 3.29
    /// with 1 gives 3.2, and −3.29 gives −3.2.
    /// </summary>
    private EvalResult RoundDown(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object digitsValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out digitsValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double digits = System.Convert.ToDouble(digitsValue);
            try
            {
                result = RoundDownDigits(number, digits);
            }
            catch
            {
                result = null;
                return EvalResult.ConversionFailed;
            }
        }

        return status;
    }

    /// <summary>
    /// Takes exactly two arguments: a number and a significance. A zero number gives int 0 before
    /// the significance is checked, so (0, 0) succeeds. Otherwise a zero significance is
    /// DivisionByZero and opposite signs are ValueError. The quotient goes through FloorTolerant
    /// and is multiplied back. Example: 7 with 2 gives 3.5 → 3 → 6, and −7 with −2 gives 3.5 → 3 →
    /// −6.
    /// </summary>
    private EvalResult Floor(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object significanceValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out significanceValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double significance = System.Convert.ToDouble(significanceValue);
            if (number == 0d)
            {
                result = 0;
            }
            else
            {
                if (significance == 0d)
                {
                    return EvalResult.DivisionByZero;
                }

                if (number > 0d && significance < 0d || number < 0d && significance > 0d)
                {
                    return EvalResult.ValueError;
                }

                try
                {
                    double rounded = FloorTolerant(number / significance);
                    // Skipping the multiplication for a zero quotient keeps the result +0, instead
                    // of the −0 that 0 times a negative significance would give.
                    if (rounded != 0d)
                    {
                        rounded *= significance;
                    }

                    result = rounded;
                }
                catch
                {
                    result = null;
                    return EvalResult.ValueError;
                }
            }
        }

        return status;
    }

    /// <summary>
    /// Applies the same checks as Floor but rounds the quotient up with CeilingTolerant. Example: 7
    /// with 2 gives 3.5 → 4 → 8. A quotient such as 21.000000000000004, where the division was
    /// meant to be exact, is treated as 21 rather than 22 because of the tolerance.
    /// </summary>
    private EvalResult Ceiling(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object numberValue = null;
        object significanceValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out numberValue, ArgumentKind.Number);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out significanceValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            double number = System.Convert.ToDouble(numberValue);
            double significance = System.Convert.ToDouble(significanceValue);
            if (number == 0d)
            {
                result = 0;
            }
            else
            {
                if (significance == 0d)
                {
                    return EvalResult.DivisionByZero;
                }

                if (number > 0d && significance < 0d || number < 0d && significance > 0d)
                {
                    return EvalResult.ValueError;
                }

                try
                {
                    double rounded = CeilingTolerant(number / significance);
                    if (rounded != 0d)
                    {
                        rounded *= significance;
                    }

                    result = rounded;
                }
                catch
                {
                    result = null;
                    return EvalResult.ValueError;
                }
            }
        }

        return status;
    }

    /// <summary>
    /// Takes exactly two arguments: the text, taken through ToString, and a count that is floored
    /// and then converted to int. Example: "ab" with 2.7 repeats twice and gives "abab". A zero or
    /// negative count gives an empty string because the loop never runs.
    /// </summary>
    private EvalResult Rept(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }

        object textValue = null;
        object timesValue = null;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out textValue, ArgumentKind.Text);
        if (status == EvalResult.Success)
        {
            status = evaluator.afws(sheet, node[2], row, column, out timesValue, ArgumentKind.Number);
        }

        if (status == EvalResult.Success)
        {
            string text = textValue.ToString();
            double times = System.Convert.ToDouble(timesValue);
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int count = System.Convert.ToInt32(System.Math.Floor(times));
            for (int i = 0; i < count; i++)
            {
                builder.Append(text);
            }

            result = builder.ToString();
        }

        return status;
    }

    /// <summary>
    /// Switches on ajzk() again and does not read the node's arguments. 10 reports NotAvailable, 19
    /// returns the double nearest pi, and 34 and 35 return true and false. 63 returns a
    /// pseudo-random double in [0, 1). 74 and 221 pass DateTime.Now and DateTime.Today through the
    /// one-argument afws.
    /// </summary>
    private EvalResult Constant(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        switch (node.ajzk())
        {
            case 10:
                return EvalResult.NotAvailable;
            case 19:
                result = 3.141592653589793;
                break;
            case 34:
                result = true;
                break;
            case 35:
                result = false;
                break;
            case 63:
                // Each call creates its own Random, so no generator state is kept between
                // evaluations.
                System.Random random = new System.Random();
                result = random.NextDouble();
                break;
            case 74:
                result = evaluator.afws((object)System.DateTime.Now);
                break;
            case 221:
                result = evaluator.afws((object)System.DateTime.Today);
                break;
            default:
                return EvalResult.UnknownFunction;
        }

        return EvalResult.Success;
    }

    /// <summary>
    /// Handles single-argument functions selected by ajzk(). Each case asks afws for the kind it
    /// needs and applies one operation on success. Otherwise the evaluation status is returned with
    /// result null. The System.Math functions do not throw on inputs outside their domain and
    /// return NaN instead, as for the square root of −1.
    /// </summary>
    private EvalResult UnaryFunction(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        if (node.ajzf() != 1)
        {
            return EvalResult.ValueError;
        }

        switch (node.ajzk())
        {
            // Only NotAvailable turns into true with Success. A successful evaluation gives false,
            // and any other error is returned unchanged.
            case 2:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Value);
                if (status == EvalResult.Success)
                {
                    result = false;
                }
                else if (status == EvalResult.NotAvailable)
                {
                    result = true;
                    status = EvalResult.Success;
                }

                break;
            // Any evaluation failure becomes true with Success, and a successful evaluation gives
            // false.
            case 3:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Value);
                if (status == EvalResult.Success)
                {
                    result = false;
                }
                else
                {
                    result = true;
                    status = EvalResult.Success;
                }

                break;
            case 15:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Sin(System.Convert.ToDouble(value));
                }

                break;
            case 16:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Cos(System.Convert.ToDouble(value));
                }

                break;
            case 17:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Tan(System.Convert.ToDouble(value));
                }

                break;
            case 18:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Atan(System.Convert.ToDouble(value));
                }

                break;
            case 20:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Sqrt(System.Convert.ToDouble(value));
                }

                break;
            case 21:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Exp(System.Convert.ToDouble(value));
                }

                break;
            case 22:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    // Math.Log with one argument is the natural logarithm; case 23 passes base 10
                    // explicitly.
                    result = System.Math.Log(System.Convert.ToDouble(value));
                }

                break;
            case 23:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Log(System.Convert.ToDouble(value), 10d);
                }

                break;
            case 24:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Abs(System.Convert.ToDouble(value));
                }

                break;
            case 25:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Floor(System.Convert.ToDouble(value));
                }

                break;
            case 26:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    // Math.Sign returns an int, so this result is boxed as int, not double: −4.2
                    // gives −1 and 0 gives 0.
                    result = System.Math.Sign(System.Convert.ToDouble(value));
                }

                break;
            case 32:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
                if (status == EvalResult.Success)
                {
                    result = ((string)value).Length;
                }

                break;
            case 38:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Logical);
                if (status == EvalResult.Success)
                {
                    result = !(bool)value;
                }

                break;
            case 98:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Asin(System.Convert.ToDouble(value));
                }

                break;
            case 99:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Math.Acos(System.Convert.ToDouble(value));
                }

                break;
            case 112:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
                if (status == EvalResult.Success)
                {
                    result = ((string)value).ToLower();
                }

                break;
            case 113:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
                if (status == EvalResult.Success)
                {
                    result = ((string)value).ToUpper();
                }

                break;
            case 114:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Text);
                if (status == EvalResult.Success)
                {
                    // ProperCase lower-cases the text first, so "hELLO" becomes "Hello".
                    result = ProperCase((string)value);
                }

                break;
            case 129:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Value);
                if (status == EvalResult.Success)
                {
                    // The result is true only when the evaluated value is null; any non-null
                    // value, zero or empty string included, gives false.
                    result = value == null;
                }

                break;
            case 296:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Value);
                // NormSInv throws for probabilities outside (0, 1). This case turns that, and any
                // conversion failure, into NumError, and unlike the other cases it returns
                // directly from inside the switch.
                if (status == EvalResult.Success)
                {
                    try
                    {
                        result = NormSInv(System.Convert.ToDouble(value));
                        return EvalResult.Success;
                    }
                    catch
                    {
                        return EvalResult.NumError;
                    }
                }

                return status;
            case 342:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    // Converts degrees to radians, so 180 gives the double nearest pi. Case 343
                    // applies the inverse factor.
                    result = System.Convert.ToDouble(value) * 3.141592653589793 / 180d;
                }

                break;
            case 343:
                status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
                if (status == EvalResult.Success)
                {
                    result = System.Convert.ToDouble(value) * 180d / 3.141592653589793;
                }

                break;
            default:
                return EvalResult.UnknownFunction;
        }

        return status;
    }

    /// <summary>
    /// Looks up argument 1 in the first column (code 102) or the first row (other codes) of the
    /// table in argument 2. It returns the cell at the 1-based index from argument 3 in the
    /// matching row or column. Argument 4, read as Logical, selects approximate matching and
    /// defaults to true when absent. An exact hit returns at once. With no match, result stays null
    /// and the status of the last cell read is returned.
    /// </summary>
    private EvalResult TableLookup(FormulaNode node, int sheet, int row, int column, out object result)
    {
        bool vertical = node.ajzk() == 102;
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        object lookupValue;
        if (node.ajzf() == 4)
        {
            status = evaluator.afws(sheet, node[4], row, column, out value, ArgumentKind.Logical);
        }
        else if (node.ajzf() == 3)
        {
            value = true;
        }
        else
        {
            return EvalResult.ValueError;
        }

        if (status != EvalResult.Success)
        {
            return status;
        }

        // Argument 4 is read before arguments 1, 3 and 2, so an error in it is returned first.
        bool approximate = (bool)value;
        status = evaluator.afws(sheet, node[1], row, column, out lookupValue, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        int index = 0;
        try
        {
            index = System.Convert.ToInt32(value);
        }
        catch
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        ArgumentRange table = value as ArgumentRange;
        if (table == null)
        {
            return EvalResult.ValueError;
        }

        // For a vertical lookup the index counts columns, and for a horizontal one it counts rows.
        // Example: a 5 × 3 table accepts 1 to 3 vertically and 1 to 5 horizontally.
        if (vertical && (table.xyt() < index || index < 1))
        {
            return EvalResult.ValueError;
        }

        if (!vertical && (table.xys() < index || index < 1))
        {
            return EvalResult.ValueError;
        }

        object cell;
        if (vertical)
        {
            int lastArea = -1;
            int lastRow = -1;
            // Areas are walked in order, using the whole table's row count. lastArea and lastRow
            // remember the most recent cell that compared below the lookup value. Example: a first
            // column of 10, 20 and 30 with lookup 25 marks rows 0 and 1, then 30 compares above,
            // so row 1 is returned.
            for (int a = 0; a < table.xyu(); a++)
            {
                for (int r = 0; r < table.xys(); r++)
                {
                    status = table.xys(r, 0, a, out cell);
                    if (status == EvalResult.Success)
                    {
                        int comparison = evaluator.afws(cell, lookupValue);
                        if (comparison == 0)
                        {
                            return table.xys(r, index - 1, a, out result);
                        }

                        // In approximate mode, a cell that compares above the lookup value before
                        // any candidate exists is passed over, and the scan continues.
                        if (approximate)
                        {
                            if (comparison < 0)
                            {
                                lastArea = a;
                                lastRow = r;
                            }
                            else if (lastArea >= 0)
                            {
                                return table.xys(lastRow, index - 1, lastArea, out result);
                            }
                        }
                    }
                }
            }

            if (approximate && lastArea >= 0 && lastRow >= 0)
            {
                return table.xys(lastRow, index - 1, lastArea, out result);
            }
        }
        else
        {
            // The horizontal form of the loop above: row 0 is searched across columns, and the
            // index selects the row of the matched column.
            int lastArea = -1;
            int lastColumn = -1;
            for (int a = 0; a < table.xyu(); a++)
            {
                for (int c = 0; c < table.xyt(); c++)
                {
                    status = table.xys(0, c, a, out cell);
                    if (status == EvalResult.Success)
                    {
                        int comparison = evaluator.afws(cell, lookupValue);
                        if (comparison == 0)
                        {
                            return table.xys(index - 1, c, a, out result);
                        }

                        if (approximate)
                        {
                            if (comparison < 0)
                            {
                                lastArea = a;
                                lastColumn = c;
                            }
                            else if (lastArea >= 0)
                            {
                                return table.xys(index - 1, lastColumn, lastArea, out result);
                            }
                        }
                    }
                }
            }

            if (approximate && lastArea >= 0 && lastColumn >= 0)
            {
                return table.xys(index - 1, lastColumn, lastArea, out result);
            }
        }

        return status;
    }

    /// <summary>
    /// Takes two or three arguments: a lookup value, a lookup range and an optional result range.
    /// Each range counts as vertical when its rows are at least its columns, so a square range is
    /// vertical. The scan keeps the last position whose cell compares at or below the lookup value,
    /// and stops on an exact hit or on the first cell above once a position is held. Any failed
    /// cell read aborts with its status.
    /// </summary>
    private EvalResult Lookup(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object lookupValue;
        object value;
        ArgumentRange lookupRange, resultRange;
        if (node.ajzf() < 2 || node.ajzf() > 3)
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[1], row, column, out lookupValue, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        lookupRange = value as ArgumentRange;
        if (lookupRange == null)
        {
            return EvalResult.ValueError;
        }

        bool lookupVertical = lookupRange.xys() >= lookupRange.xyt();
        bool hasResultRange = true;
        if (node.ajzf() == 3)
        {
            status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Reference);
            if (status != EvalResult.Success)
            {
                return status;
            }

            resultRange = value as ArgumentRange;
            if (resultRange == null)
            {
                return EvalResult.ValueError;
            }
        }
        else
        {
            resultRange = lookupRange;
            hasResultRange = false;
        }

        bool resultVertical = resultRange.xys() >= resultRange.xyt();
        object cell = null;
        bool found = false;
        if (lookupVertical)
        {
            int match = -1;
            for (int r = 0; r < lookupRange.xys(); r++)
            {
                status = lookupRange.xys(r, 0, 0, out cell);
                if (status != EvalResult.Success)
                {
                    return status;
                }

                // Example: a first column of 1, 5 and 9 with lookup 6 marks rows 0 and 1, then 9
                // compares above and the scan stops with match 1. A first cell that compares above
                // leaves match at −1, and the scan goes on.
                int comparison = evaluator.afws(cell, lookupValue);
                if (comparison == 0)
                {
                    found = true;
                    match = r;
                }
                else if (comparison < 0)
                {
                    match = r;
                }
                else if (match >= 0)
                {
                    found = true;
                }

                if (found)
                {
                    break;
                }
            }

            if (match >= 0)
            {
                int offset = 0;
                // The match index is applied along the result range's own orientation: row match
                // for a vertical range, column match for a horizontal one. Without a result range,
                // the answer comes from the last column or last row of the lookup range itself.
                // For a 3 × 2 lookup range that reads (match, 1).
                if (resultVertical)
                {
                    if (!hasResultRange)
                    {
                        offset = lookupRange.xyt() - 1;
                    }

                    return resultRange.xys(match, offset, 0, out result);
                }

                if (!hasResultRange)
                {
                    offset = lookupRange.xys() - 1;
                }

                return resultRange.xys(offset, match, 0, out result);
            }
        }
        else
        {
            // The horizontal form: row 0 is searched across columns under the same stop rules, and
            // the same orientation rules then place the match in the result range.
            int match = -1;
            for (int c = 0; c < lookupRange.xyt(); c++)
            {
                status = lookupRange.xys(0, c, 0, out cell);
                if (status != EvalResult.Success)
                {
                    return status;
                }

                int comparison = evaluator.afws(cell, lookupValue);
                if (comparison == 0)
                {
                    found = true;
                    match = c;
                }
                else if (comparison < 0)
                {
                    match = c;
                }
                else if (match >= 0)
                {
                    found = true;
                }

                if (found)
                {
                    break;
                }
            }

            if (match >= 0)
            {
                int offset = 0;
                if (resultVertical)
                {
                    if (!hasResultRange)
                    {
                        offset = lookupRange.xyt() - 1;
                    }

                    return resultRange.xys(match, offset, 0, out result);
                }

                if (!hasResultRange)
                {
                    offset = lookupRange.xys() - 1;
                }

                return resultRange.xys(offset, match, 0, out result);
            }
        }

        return status;
    }

    /// <summary>
    /// Returns the 1-based position of argument 1 within argument 2. Argument 3 is the match type,
    /// converted with Convert.ToInt32 and defaulting to 1. An exact hit wins for every match type.
    /// When nothing qualifies, result stays null and the status of the last cell read is returned,
    /// which is usually Success.
    /// </summary>
    private EvalResult Match(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        object lookupValue;
        if (node.ajzf() == 3)
        {
            status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        }
        else if (node.ajzf() == 2)
        {
            value = 1;
        }
        else
        {
            return EvalResult.ValueError;
        }

        if (status != EvalResult.Success)
        {
            return status;
        }

        int matchType = 1;
        try
        {
            matchType = System.Convert.ToInt32(value);
        }
        catch
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[1], row, column, out lookupValue, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        ArgumentRange range = value as ArgumentRange;
        if (range == null)
        {
            return EvalResult.ValueError;
        }

        object cell = null;
        // Only a range of one row and two or more columns is scanned across. A single cell or any
        // taller range is scanned down column 0, with 0 as the third xys argument.
        if (range.xys() == 1 && range.xyt() > 1)
        {
            int candidate = -1;
            for (int c = 0; c < range.xyt(); c++)
            {
                status = range.xys(0, c, 0, out cell);
                if (status == EvalResult.Success)
                {
                    int comparison = evaluator.afws(cell, lookupValue);
                    if (comparison == 0)
                    {
                        result = c + 1;
                        return EvalResult.Success;
                    }

                    if (matchType != 0)
                    {
                        // A cell becomes the candidate only when it lies on the match type's side
                        // of the lookup value: below it for 1, above it for -1. With match type 0
                        // only exact hits count, and a match type outside −1..1 finds only exact
                        // hits. The first cell that breaks the run returns the last candidate.
                        if (comparison == -matchType)
                        {
                            candidate = c;
                        }
                        else if (candidate >= 0)
                        {
                            result = candidate + 1;
                            return EvalResult.Success;
                        }
                    }
                }
            }

            if (matchType != 0 && candidate >= 0)
            {
                result = candidate + 1;
                return EvalResult.Success;
            }
        }
        else
        {
            // Example for match type 1 down a column: cells 10, 20 and 30 with lookup 25 make rows
            // 0 and 1 candidates, then 30 breaks the run and 2 is returned.
            int candidate = -1;
            for (int r = 0; r < range.xys(); r++)
            {
                status = range.xys(r, 0, 0, out cell);
                if (status == EvalResult.Success)
                {
                    int comparison = evaluator.afws(cell, lookupValue);
                    if (comparison == 0)
                    {
                        result = r + 1;
                        return EvalResult.Success;
                    }

                    if (matchType != 0)
                    {
                        if (comparison == -matchType)
                        {
                            candidate = r;
                        }
                        else if (candidate >= 0)
                        {
                            result = candidate + 1;
                            return EvalResult.Success;
                        }
                    }
                }
            }

            if (matchType != 0 && candidate >= 0)
            {
                result = candidate + 1;
                return EvalResult.Success;
            }
        }

        return status;
    }

    /// <summary>
    /// Takes exactly three Number arguments, converts each with Convert.ToInt32, and passes them in
    /// order as year, month and day to the DateTime constructor. The constructed value goes through
    /// the one-argument afws. Parts out of range, such as month 13 or day 0, make the constructor
    /// throw and give ValueError, so nothing rolls over into the next month or year.
    /// </summary>
    private EvalResult Date(FormulaNode node, int sheet, int row, int column, out object result)
    {
        int[] parts = new int[3];
        EvalResult status = EvalResult.Success;
        result = null;
        if (node.ajzf() != 3)
        {
            return EvalResult.ValueError;
        }

        for (int i = 0; i < 3; i++)
        {
            object value;
            status = evaluator.afws(sheet, node[i + 1], row, column, out value, ArgumentKind.Number);
            if (status != EvalResult.Success)
            {
                return status;
            }

            try
            {
                parts[i] = System.Convert.ToInt32(value);
            }
            catch
            {
                return EvalResult.ValueError;
            }
        }

        try
        {
            result = evaluator.afws((object)new System.DateTime(parts[0], parts[1], parts[2]));
        }
        catch
        {
            return EvalResult.ValueError;
        }

        return status;
    }

    /// <summary>
    /// Argument 1 is a function code from 1 to 11 that selects Average, Count, CountA, Max, Min,
    /// Product, StDev, StDevP, Sum, Var or VarP, in that order. Any other code is UnknownFunction,
    /// and fewer than two arguments is ValueError. Example: code 9 returns whatever Sum returns for
    /// the node passed on.
    /// </summary>
    private EvalResult Subtotal(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        int function;
        if (node.ajzf() < 2)
        {
            return EvalResult.ValueError;
        }

        object value;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        try
        {
            function = System.Convert.ToInt32(value);
        }
        catch
        {
            return EvalResult.ValueError;
        }

        // The aggregate is called with the node returned by node.vka(), on which ajzl(0) has been
        // called, rather than with node itself.
        FormulaNode arguments = node.vka();
        arguments.ajzl(0);
        switch (function)
        {
            case 1:
                return Average(arguments, sheet, row, column, out result);
            case 2:
                return Count(arguments, sheet, row, column, out result);
            case 3:
                return CountA(arguments, sheet, row, column, out result);
            case 4:
                return Max(arguments, sheet, row, column, out result);
            case 5:
                return Min(arguments, sheet, row, column, out result);
            case 6:
                return Product(arguments, sheet, row, column, out result);
            case 7:
                return StDev(arguments, sheet, row, column, out result);
            case 8:
                return StDevP(arguments, sheet, row, column, out result);
            case 9:
                return Sum(arguments, sheet, row, column, out result);
            case 10:
                return Var(arguments, sheet, row, column, out result);
            case 11:
                return VarP(arguments, sheet, row, column, out result);
        }

        return EvalResult.UnknownFunction;
    }

    /// <summary>
    /// Every argument must be a range with exactly one area (xyu() of 1) and the same row and
    /// column counts as the argument before it; anything else is ValueError. Cells at the same
    /// position are multiplied across all ranges and the products are summed, with null values
    /// taken as 0. Example: ranges holding 1, 2 and 3, 4 give 1·3 + 2·4 = 11.
    /// </summary>
    private EvalResult SumProduct(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        double total = 0d;
        if (node.ajzf() < 1)
        {
            return EvalResult.ValueError;
        }

        ArgumentRange[] arrays = new ArgumentRange[node.ajzf()];
        for (int i = 1; i <= node.ajzf(); i++)
        {
            status = evaluator.afws(sheet, node[i], row, column, out value, ArgumentKind.Any);
            if (status != EvalResult.Success)
            {
                break;
            }

            arrays[i - 1] = value as ArgumentRange;
            if (arrays[i - 1] == null)
            {
                status = EvalResult.ValueError;
                break;
            }

            if (arrays[i - 1].xyu() != 1)
            {
                status = EvalResult.ValueError;
                break;
            }

            if (i > 1 && (arrays[i - 2].xys() != arrays[i - 1].xys() || arrays[i - 2].xyt() != arrays[i - 1].xyt()))
            {
                status = EvalResult.ValueError;
                break;
            }
        }

        if (status == EvalResult.Success)
        {
            // The first range's dimensions drive the walk, which is valid because the loop above
            // made every range match them.
            for (int r = 0; r < arrays[0].xys(); r++)
            {
                for (int c = 0; c < arrays[0].xyt(); c++)
                {
                    double product = 0d;
                    for (int k = 0; k < node.ajzf(); k++)
                    {
                        status = arrays[k].xys(r, c, 0, out value);
                        if (status != EvalResult.Success)
                        {
                            break;
                        }

                        value = evaluator.afws(value);
                        if (value == null)
                        {
                            value = 0;
                        }

                        if (k == 0)
                        {
                            product = System.Convert.ToDouble(value);
                        }
                        else
                        {
                            product *= System.Convert.ToDouble(value);
                        }

                        // Once the running product is zero, the remaining ranges are not read at
                        // that position, because the product can no longer change.
                        if (product == 0d)
                        {
                            break;
                        }
                    }

                    // A failed cell read stops both loops, and its status is returned with result
                    // null.
                    if (status != EvalResult.Success)
                    {
                        break;
                    }

                    total += product;
                }

                if (status != EvalResult.Success)
                {
                    break;
                }
            }
        }

        if (status == EvalResult.Success)
        {
            result = total;
        }

        return status;
    }

    /// <summary>
    /// Selection is handed to an AggregateCollector built on the same evaluator. jey(node, sheet,
    /// row, column) is called first, and its failure is returned. Then, for each index below jey(),
    /// entries for which jey(i) is false are skipped. The value from jey(i, out value) is evaluated
    /// as a Value and passed through the one-argument afws before being added. Entries that fail or
    /// come out null are skipped, so the result is Success with 0 when nothing qualifies.
    /// </summary>
    private EvalResult DSum(FormulaNode node, int sheet, int row, int column, out object result)
    {
        result = null;
        object value;
        double total = 0d;
        AggregateCollector collector = new AggregateCollector(evaluator);
        EvalResult status = collector.jey(node, sheet, row, column);
        if (status != EvalResult.Success)
        {
            return status;
        }

        for (int i = 0; i < collector.jey(); i++)
        {
            if (!collector.jey(i))
            {
                continue;
            }

            status = collector.jey(i, out value);
            if (status == EvalResult.Success)
            {
                status = evaluator.afws(ref value, ArgumentKind.Value);
            }

            if (status != EvalResult.Success || value == null)
            {
                continue;
            }

            value = evaluator.afws(value);
            if (value != null)
            {
                total += System.Convert.ToDouble(value);
            }
        }

        result = total;
        return EvalResult.Success;
    }

    /// <summary>
    /// Takes exactly three arguments: a range, a 1-based row and a 1-based column. Any other count
    /// is UnknownFunction rather than ValueError. A column of 0 is taken as 1. The pair is turned
    /// into 0-based indices with 0 as the third xys argument, so row 2, column 3 reads cell (1, 2).
    /// </summary>
    private EvalResult Index(FormulaNode node, int sheet, int row, int column, out object result)
    {
        EvalResult status = EvalResult.Success;
        result = null;
        object value;
        if (node.ajzf() != 3)
        {
            return EvalResult.UnknownFunction;
        }

        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        int rowIndex = 1;
        try
        {
            rowIndex = System.Convert.ToInt32(value);
        }
        catch
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }

        int columnIndex = 1;
        try
        {
            columnIndex = System.Convert.ToInt32(value);
            if (columnIndex == 0)
            {
                columnIndex = 1;
            }
        }
        catch
        {
            return EvalResult.ValueError;
        }

        status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }

        ArgumentRange range = value as ArgumentRange;
        if (range == null)
        {
            return EvalResult.ValueError;
        }

        // A row of 0 arrives here as −1, and only the range's own read decides the status returned
        // for it.
        status = range.xys(rowIndex - 1, columnIndex - 1, 0, out result);
        return status;
    }

    /// <summary>
    /// Approximates the inverse of the standard normal distribution with rational functions over
    /// three ranges of the probability. Probabilities at or beyond 0 and 1 throw, which case 296 of
    /// UnaryFunction turns into NumError. The middle range uses q = p − 0.5 and r = q², so p = 0.5
    /// gives exactly 0.
    /// </summary>
    private double NormSInv(double probability)
    {
        double q, r, x;
        if (probability <= 0d || probability >= 1d)
        {
            throw new System.Exception(StringTable.GetString2(1268167619));
        }

        // The lower tail uses q = sqrt(−2 ln p). The upper tail uses the same rational in sqrt(−2
        // ln(1 − p)) with the sign flipped, so p and 1 − p give results of equal size and opposite
        // sign.
        if (probability < 0.02425)
        {
            q = System.Math.Sqrt(-2d * System.Math.Log(probability));
            x = (((((-0.00778489400243029 * q + -0.322396458041136) * q + -2.40075827716184) * q + -2.54973253934373) * q + 4.37466414146497) * q + 2.93816398269878) / ((((0.00778469570904146 * q + 0.32246712907004) * q + 2.445134137143) * q + 3.75440866190742) * q + 1d);
        }
        else if (probability <= 0.97575)
        {
            q = probability - 0.5;
            r = q * q;
            x = (((((-39.6968302866538 * r + 220.946098424521) * r + -275.928510446969) * r + 138.357751867269) * r + -30.6647980661472) * r + 2.50662827745924) * q / (((((-54.4760987982241 * r + 161.585836858041) * r + -155.698979859887) * r + 66.8013118877197) * r + -13.2806815528857) * r + 1d);
        }
        else
        {
            q = System.Math.Sqrt(-2d * System.Math.Log(1d - probability));
            x = -(((((-0.00778489400243029 * q + -0.322396458041136) * q + -2.40075827716184) * q + -2.54973253934373) * q + 4.37466414146497) * q + 2.93816398269878) / ((((0.00778469570904146 * q + 0.32246712907004) * q + 2.445134137143) * q + 3.75440866190742) * q + 1d);
        }

        return x;
    }

    /// <summary>
    /// Counts the digits before the decimal point and negates the count for negative input.
    /// Example: 123.4 gives floor(log10 123.4) + 1 = 3, 7 gives 1, 0.3 gives 0 and −45 gives −2.
    /// </summary>
    private int DigitCount(double number)
    {
        if (number < 0d)
        {
            return -DigitCount(-number);
        }

        if (number < 1d)
        {
            return 0;
        }

        if (number < 10d)
        {
            return 1;
        }

        return (int)System.Math.Floor(System.Math.Log(number, 10d)) + 1;
    }

    /// <summary>
    /// Returns a slack scaled to the number's size, 5e-16 × 10^digits for up to 15 integer digits:
    /// 0.3 allows 5e-16, 7 allows 5e-15 and 123.4 allows 5e-13. From 16 digits on it is 0.
    /// FloorTolerant and CeilingTolerant return numbers of 1e15 or more unchanged before asking for
    /// it.
    /// </summary>
    private double RoundingTolerance(double number)
    {
        int digits = DigitCount(number);
        if (digits - 1 < 15)
        {
            return 5e-15 * System.Math.Pow(10d, digits) / 10d;
        }

        return 0d;
    }

    /// <summary>
    /// Returns the fractional part with the sign of the input: 2.75 gives 0.75 and −2.75 gives
    /// −0.75.
    /// </summary>
    private double Fraction(double number)
    {
        if (number >= 0d)
        {
            return number - System.Math.Floor(number);
        }

        return -(-number - System.Math.Floor(-number));
    }

    /// <summary>
    /// Works like Math.Floor, but a value within RoundingTolerance of the integer above is treated
    /// as that integer, so tiny representation errors do not lose a whole unit. Magnitudes of 1e15
    /// or more are returned unchanged. Example: 2.9999999999999996 has a fraction above 1 − 5e-15
    /// and gives 3.
    /// </summary>
    private double FloorTolerant(double number)
    {
        double fraction, rounded;
        if (System.Math.Abs(number) >= 1e+15)
        {
            return number;
        }

        if (number >= 0d)
        {
            rounded = System.Math.Floor(number);
            if (Fraction(number) > 1d - RoundingTolerance(number))
            {
                rounded++;
            }
        }
        else
        {
            rounded = System.Math.Floor(number);
            // Example: −2.0000000000000004 floors to −3, but its fraction of 4e-16 is within
            // tolerance, so it is raised to −2. Between −0.5 and 0 no tolerance is applied, so
            // −1e-17 gives −1.
            if (-number > 0.5)
            {
                fraction = Fraction(-number);
                if (fraction > 0d)
                {
                    if (fraction <= RoundingTolerance(-number))
                    {
                        rounded++;
                    }
                }
            }
        }

        // Turns any zero, including the −0 that Math.Floor(−0.0) returns, into +0.
        if (System.Math.Abs(rounded) < 0.5)
        {
            rounded = 0d;
        }

        return rounded;
    }

    /// <summary>
    /// Works like Math.Ceiling with the mirrored tolerance: 3.0000000000000004 gives 3 rather than
    /// 4, and −2.9999999999999996 gives −3 rather than −2. The positive branch applies the
    /// tolerance only above 0.5, so 1e-17 still gives 1.
    /// </summary>
    private double CeilingTolerant(double number)
    {
        double fraction, rounded;
        if (System.Math.Abs(number) >= 1e+15)
        {
            return number;
        }

        if (number >= 0d)
        {
            rounded = System.Math.Ceiling(number);
            if (number > 0.5)
            {
                fraction = Fraction(number);
                if (fraction > 0d)
                {
                    if (fraction <= RoundingTolerance(number))
                    {
                        rounded--;
                    }
                }
            }
        }
        else
        {
            rounded = System.Math.Ceiling(number);
            if (number < 0.5)
            {
                if (Fraction(-number) > 1d - RoundingTolerance(-number))
                {
                    rounded--;
                }
            }
        }

        if (System.Math.Abs(rounded) < 0.5)
        {
            rounded = 0d;
        }

        return rounded;
    }

    /// <summary>
    /// Removes the fraction toward zero by applying FloorTolerant to the magnitude: −3.7 gives −3,
    /// and −2.9999999999999996 also gives −3 because of the tolerance.
    /// </summary>
    private double TruncateTowardZero(double number)
    {
        if (number >= 0d)
        {
            return FloorTolerant(number);
        }

        return -FloorTolerant(-number);
    }

    /// <summary>
    /// digits is rounded to an int with Math.Round, halves to even. For places of 0 or more the
    /// number is scaled up by 10^places, truncated and scaled down; for negative places it is
    /// scaled down first and back up after. Example: 3.789 with 2 gives 378.9 → 378 → 3.78, and
    /// 1234.5 with −2 gives 12.345 → 12 → 1200.
    /// </summary>
    private double TruncateDigits(double number, double digits)
    {
        int places = (int)System.Math.Round(digits);
        double scale;
        if (places >= 0)
        {
            scale = System.Math.Pow(10d, places);
            return TruncateTowardZero(number * scale) / scale;
        }

        scale = System.Math.Pow(10d, -places);
        return TruncateTowardZero(number / scale) * scale;
    }

    /// <summary>
    /// Adds 0.5 to the magnitude and floors it with tolerance: 2.5 gives 3, −2.5 gives −3 and 2.4
    /// gives 2. Because of the tolerance, 2.4999999999999996 also gives 3.
    /// </summary>
    private double RoundHalfAwayFromZero(double number)
    {
        if (number >= 0d)
        {
            return FloorTolerant(number + 0.5);
        }

        return -FloorTolerant(-number + 0.5);
    }

    /// <summary>
    /// Moves any fraction away from zero: 1.2 gives 2 and −1.2 gives −2, while an exact integer
    /// stays as it is.
    /// </summary>
    private double RoundAwayFromZero(double number)
    {
        if (number < 0d)
        {
            return FloorTolerant(number);
        }

        return CeilingTolerant(number);
    }

    /// <summary>
    /// Uses the same scaling as TruncateDigits with RoundHalfAwayFromZero in the middle. Example:
    /// 1.005 with 2 scales to about 100.49999999999999, adding 0.5 gives a fraction within
    /// tolerance of 1, and the result is 1.01 rather than 1.
    /// </summary>
    private double RoundDigits(double number, double digits)
    {
        int places = (int)System.Math.Round(digits);
        double scale;
        if (places >= 0)
        {
            scale = System.Math.Pow(10d, places);
            return RoundHalfAwayFromZero(number * scale) / scale;
        }

        scale = System.Math.Pow(10d, -places);
        return RoundHalfAwayFromZero(number / scale) * scale;
    }

    /// <summary>
    /// Uses the same scaling around RoundAwayFromZero: 3.21 with 1 gives 32.1 → 33 → 3.3, and 1234
    /// with −2 gives 12.34 → 13 → 1300.
    /// </summary>
    private double RoundUpDigits(double number, double digits)
    {
        int places = (int)System.Math.Round(digits);
        double scale;
        if (places >= 0)
        {
            scale = System.Math.Pow(10d, places);
            return RoundAwayFromZero(number * scale) / scale;
        }

        scale = System.Math.Pow(10d, -places);
        return RoundAwayFromZero(number / scale) * scale;
    }

    /// <summary>
    /// Rounding toward zero to a number of digits is the same as truncating there, so this passes
    /// straight through to TruncateDigits.
    /// </summary>
    private double RoundDownDigits(double number, double digits)
    {
        return TruncateDigits(number, digits);
    }

    /// <summary>
    /// Lower-cases the whole string with the current culture, then upper-cases the first letter of
    /// each run of letters. Any non-letter, digits and apostrophes included, ends a run. Example:
    /// "hELLO wORLD" gives "Hello World", "it's" gives "It'S" and "2nd" gives "2Nd".
    /// </summary>
    private string ProperCase(string text)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text.ToLower());
        int length = builder.Length;
        bool inWord = false;
        for (int i = 0; i < length; i++)
        {
            if (char.IsLetter(builder[i]))
            {
                if (!inWord)
                {
                    builder[i] = char.ToUpper(builder[i]);
                    inWord = true;
                }
            }
            else
            {
                inWord = false;
            }
        }

        return builder.ToString();
    }
}
