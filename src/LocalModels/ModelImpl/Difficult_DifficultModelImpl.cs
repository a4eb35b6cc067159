/*
 * Tells the generic LocalModel base how to build Difficult_Difficult records and that each record
 * is keyed by its Id.
 */
namespace LocalModels.ModelImpl
{
    using LocalModels.Bean;

    public class Difficult_DifficultModelImpl : LocalModel<Difficult_Difficult, int>
    {

        protected override BeanBuilder GetBuilder()
        {
            return new Difficult_Difficult();
        }


        protected override int GetBeanKey(Difficult_Difficult bean)
        {
            return bean.Id;
        }
    }

}
