/*
 * Keeps one lazily created Difficult_DifficultModel that every caller of the getter shares.
 */
namespace LocalModels
{
    public class LocalModelManager
    {
        private LocalModels.Model.Difficult_DifficultModel Difficult_DifficultModelInstance;

        public LocalModels.Model.Difficult_DifficultModel GetDifficult_DifficultModelInstance()
        {
            if (Difficult_DifficultModelInstance == null) {
                Difficult_DifficultModelInstance = new LocalModels.Model.Difficult_DifficultModel();
            }
            return Difficult_DifficultModelInstance;
        }

        public void initialize()
        {
            // Creates the model up front so that later getter calls return the cached instance.
            GetDifficult_DifficultModelInstance();
        }
    }

}
