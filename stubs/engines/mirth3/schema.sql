-- Stand-in for the database of a Mirth Connect 3.x engine (PostgreSQL back end): only the tables and columns that the
-- Almevan Mirth 3 connector (Almevan.Connectors.Mirth3, data access connection type "Mirth Connect 3") reads.
--   Mirth3Util.GetChannels   : SELECT ID, NAME, REVISION, CHANNEL FROM CHANNEL ORDER BY NAME (CHANNEL = the channel XML)
--   Mirth3Provider.GetQuery  : SELECT MC.CONTENT FROM D_MC<n> AS MC, D_M<n> AS M WHERE MC.MESSAGE_ID = M.ID
--                              AND (M.RECEIVED_DATE BETWEEN ... AND ...) AND MC.METADATA_ID = 0 AND MC.CONTENT_TYPE = 1
--                              ORDER BY M.RECEIVED_DATE
--   DataImporterConfigurationControlPresenter (the channel list of the data access connection's configuration):
--                              SELECT DC.LOCAL_CHANNEL_ID, C.NAME FROM CHANNEL AS C, D_CHANNELS AS DC WHERE C.ID = DC.CHANNEL_ID
-- The message tables D_M<n> and D_MC<n> of channel number n are made by load-log.sh when it first loads that channel.
-- Run once in an empty database: psql -d mirth3 -f schema.sql

CREATE TABLE CHANNEL
(
    ID CHARACTER VARYING(36) NOT NULL PRIMARY KEY,
    NAME CHARACTER VARYING(40) NOT NULL,
    REVISION INTEGER,
    CHANNEL TEXT
);

CREATE TABLE D_CHANNELS
(
    CHANNEL_ID CHARACTER VARYING(36) NOT NULL PRIMARY KEY,
    LOCAL_CHANNEL_ID BIGINT NOT NULL UNIQUE
);
