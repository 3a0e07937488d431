/// <summary>
/// Holds one parsed filter criterion and tests values against it. The constructor splits an
/// optional comparison prefix off a string criterion, and Matches turns the evaluator's three-way
/// comparison result into a yes or no for that operator.
/// </summary>
internal sealed class ComparisonFilter
{
	private ExpressionEvaluator evaluator;

	private int position;

	private CriteriaOperator criteriaOperator;

	private object criteriaValue;

	public ComparisonFilter(ExpressionEvaluator wd, int id, object ob)
	{
		evaluator = wd;
		position = id;
		ParseCriteria(ob);
	}

	public int GetPosition()
	{
		int k = position;
		return k;
	}

	public bool Matches(object ob)
	{
		bool flag = true;
		// With no operator every value matches, and a comparison that throws counts as a mismatch
		// instead of propagating.
		if (criteriaOperator != CriteriaOperator.None)
		{
			try
			{
				// Only the sign of num is used; for example, a criterion of "<5" matches when num
				// is negative.
				int num = evaluator.afws(ob, criteriaValue);
				flag = criteriaOperator switch
				{
					CriteriaOperator.Equal => num == 0, 
					CriteriaOperator.NotEqual => num != 0, 
					CriteriaOperator.Less => num < 0, 
					CriteriaOperator.Greater => num > 0, 
					CriteriaOperator.GreaterOrEqual => num >= 0, 
					CriteriaOperator.LessOrEqual => num <= 0, 
					_ => flag, 
				};
			}
			catch
			{
				flag = false;
			}
		}
		bool result = flag;
		return result;
	}

	private EvalResult ParseCriteria(object criteria)
	{
		// Defaults to Equal against the raw criterion, so non-string criteria and strings without
		// a prefix test for equality.
		criteriaOperator = CriteriaOperator.Equal;
		criteriaValue = criteria;
		string text = string.Empty;
		if (ExpressionEvaluator.afwu(criteria))
		{
			text = criteria as string;
			if (text.Length > 0)
			{
				switch (text[0])
				{
				case '=':
					criteriaOperator = CriteriaOperator.Equal;
					text = text.Substring(1, text.Length - 1);
					break;
				// Two-character prefixes are tested first, so ">=5" yields GreaterOrEqual with
				// "5", not Greater with "=5".
				case '>':
					if (text.Length > 1 && text[1] == '=')
					{
						criteriaOperator = CriteriaOperator.GreaterOrEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else
					{
						criteriaOperator = CriteriaOperator.Greater;
						text = text.Substring(1, text.Length - 1);
					}
					break;
				case '<':
					if (text.Length > 1 && text[1] == '=')
					{
						criteriaOperator = CriteriaOperator.LessOrEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else if (text.Length > 1 && text[1] == '>')
					{
						criteriaOperator = CriteriaOperator.NotEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else
					{
						criteriaOperator = CriteriaOperator.Less;
						text = text.Substring(1, text.Length - 1);
					}
					break;
				}
			}
			object obj = text;
			// The stripped text is converted when the evaluator reports Success for a Number
			// argument; otherwise the text itself is kept. So ">=10" stores the converted 10, but
			// "<>abc" stores "abc" with NotEqual.
			EvalResult obj2 = evaluator.afws(ref obj, ArgumentKind.Number);
			criteriaValue = (obj2 == EvalResult.Success ? obj : ((object)text));
		}
		return EvalResult.Success;
	}
}
