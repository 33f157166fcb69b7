/*
 * Base for data models: it keeps at most one IStateModels container and forwards each update event
 * to that container's Update, dropping events while none is registered.
 */
using System;

namespace Talrotro.OfficeTools.DataModel
{
   public class Model : IModel
   {
      private IStateModels _stateModels;
      public Model() { }

      public void RegisterStateModels(IStateModels stateModels)
      {
         // Registering again replaces the previous container, because only one is kept.
         _stateModels = stateModels;
      }
      public void UnregisterStateModels()
      {
         _stateModels = null;
      }
      public void FireUpdateModelEvent(EventArgs eventArgs)
      {
         if (_stateModels != null)
         {
            _stateModels.Update(eventArgs);
         }
      }
   }
}
