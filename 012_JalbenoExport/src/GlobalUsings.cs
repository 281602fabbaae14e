// Names the export versions use for data classes that live under another name or namespace today.
global using ts_DataProductionFieldTypes = Jalbeno.DataClasses.ts_DataProductionFieldTypes;
global using ts_DataProductionFieldTypes_C = Jalbeno.DataClasses.ts_DataProductionFieldTypes_C;
