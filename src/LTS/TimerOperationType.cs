/*
 * Comparison kinds used when adding clock bounds to constraints.
 */
namespace PAT.PAR.LTS
{
    public enum TimerOperationType : byte { Equals, LessThanOrEqualTo, GreaterThanOrEqualTo, LessThan, GreaterThan};
}
