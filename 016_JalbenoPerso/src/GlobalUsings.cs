// Types the report (Rapport) classes use by their bare names, which live in 007 namespaces these files do not import.
global using IFeeItem = Jalbeno.Dispo.Cast.IFeeItem;
global using IRoleBonusFee = Jalbeno.Core.Forms.Plan.IRoleBonusFee;
