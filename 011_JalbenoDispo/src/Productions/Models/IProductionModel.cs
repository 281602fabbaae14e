/*
 * Production model that saves with a message and can delete.
 */
using System;

namespace Jalbeno.Dispo.Productions.Models
{
    public interface IProductionModel
    {
        Boolean Save(out string message);

        void Delete();
    }
}
