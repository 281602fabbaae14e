-- Table functions that JalbenoContext maps (HasDbFunction). They run in the schema of the tables
-- (the first schema of the search path) and are created or replaced with the schema (JalbenoSchema).
-- Each returns one row per activity of the period: its id and its running number.

-- Rehearsals by type: activities of a numbered activity type (LfdNr) counted per production, type
-- and plan variant, in date order; cancelled activities (status type below -1) are not counted.
CREATE OR REPLACE FUNCTION "GetActivityTypeRehearsalNumbers"(start_date date, end_date date)
RETURNS TABLE ("ActivityId" integer, "RowNum" bigint)
LANGUAGE sql STABLE AS $$
    SELECT a."ActivityId",
           row_number() OVER (PARTITION BY a."ProductionId", a."ActivityTypeId", a."VariantId"
                              ORDER BY a."Date", a."StartTime", a."ActivityId")
    FROM "Activities" a
    JOIN "ActivityTypes" t ON t."ActivityTypeId" = a."ActivityTypeId"
    JOIN "ActivityStatuses" s ON s."ActivityStatusId" = a."ActivityStatusId"
    WHERE a."Date" BETWEEN start_date AND end_date
      AND t."LfdNr" AND s."StatusType" >= -1
$$;

-- Performances (activity type category 2000 and above) counted per production and plan variant
-- within the period.
CREATE OR REPLACE FUNCTION "GetActivityPerformanceNumbers"(start_date date, end_date date)
RETURNS TABLE ("ActivityId" integer, "RowNum" bigint)
LANGUAGE sql STABLE AS $$
    SELECT a."ActivityId",
           row_number() OVER (PARTITION BY a."ProductionId", a."VariantId"
                              ORDER BY a."Date", a."StartTime", a."ActivityId")
    FROM "Activities" a
    JOIN "ActivityTypes" t ON t."ActivityTypeId" = a."ActivityTypeId"
    JOIN "ActivityStatuses" s ON s."ActivityStatusId" = a."ActivityStatusId"
    WHERE a."Date" BETWEEN start_date AND end_date
      AND t."Category" >= 2000 AND s."StatusType" >= -1
$$;

-- As above, but counted from the production's first performance in any season; only the
-- performances of the period are returned.
CREATE OR REPLACE FUNCTION "GetActivityPerformanceNumbersAllSeasons"(start_date date, end_date date)
RETURNS TABLE ("ActivityId" integer, "RowNum" bigint)
LANGUAGE sql STABLE AS $$
    SELECT n."ActivityId", n."RowNum"
    FROM (SELECT a."ActivityId", a."Date",
                 row_number() OVER (PARTITION BY a."ProductionId", a."VariantId"
                                    ORDER BY a."Date", a."StartTime", a."ActivityId") AS "RowNum"
          FROM "Activities" a
          JOIN "ActivityTypes" t ON t."ActivityTypeId" = a."ActivityTypeId"
          JOIN "ActivityStatuses" s ON s."ActivityStatusId" = a."ActivityStatusId"
          WHERE a."Date" <= end_date
            AND t."Category" >= 2000 AND s."StatusType" >= -1) n
    WHERE n."Date" >= start_date
$$;
