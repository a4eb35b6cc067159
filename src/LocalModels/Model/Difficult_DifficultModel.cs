/*
 * Forwards id lookups and full listings of Difficult_Difficult records to its own
 * Difficult_DifficultModelImpl, which is created together with the model.
 */
namespace LocalModels.Model {
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    using System.Collections.Generic;

    public class Difficult_DifficultModel
    {
        private LocalModels.ModelImpl.Difficult_DifficultModelImpl modelImpl = new LocalModels.ModelImpl.Difficult_DifficultModelImpl();

        public LocalModels.Bean.Difficult_Difficult GetElementById(int id)
        {
          return  modelImpl.GetElementById(id);
        }

        public List<LocalModels.Bean.Difficult_Difficult> GetAllElements() {
            return modelImpl.GetAllElement();
        }
    }
}
