/*
 * Period kinds: undefined, learning plan or concrete learning plan, numbered 0 to 2.
 */
namespace LiftServicesDB.Statistic
{
    public enum PeriodType
    {
        Undefined = 0,

        LearningPlan,

        ConcreteLearningPlan
    }
}
