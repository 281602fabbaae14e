// Types the report (Rapport) classes use by their bare names, which live in 007 namespaces these files do not import.
global using IFeeItem = Jalbeno.Dispo.Cast.IFeeItem;
global using IRoleBonusFee = Jalbeno.Core.Forms.Plan.IRoleBonusFee;
global using BonusFee = Jalbeno.Core.BonusFee;
global using CastFeeManager = Jalbeno.Dispo.Cast.CastFeeManager;
global using RehearsalCalculation = Jalbeno.Contract.RehearsalCalculation;
// The duty roster and report classes name the tariff settings types as TimeAccountSettings.X (a namespace of DataClasses).
global using TimeAccountSettings = Jalbeno.DataClasses.Perso.TimeAccountSettings;
// The plan-actual report names the kinds of roster (ts_DataRosterType_C.eNamedArt) RosterTypeCategory.
global using RosterTypeCategory = Jalbeno.DataClasses.Perso.ts_DataRosterType_C.eNamedArt;
