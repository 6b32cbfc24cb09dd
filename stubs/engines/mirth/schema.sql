-- Stand-in for the database of a Mirth Connect 1.x/2.x engine (PostgreSQL back end): only the tables and columns
-- that the Almevan Mirth connector (Almevan.Connectors.Mirth, data access connection type "Mirth Connect") reads.
--   MirthProvider.GetQuery        : SELECT msg.RAW_DATA FROM message msg WHERE msg.connector_name = 'Source'
--                                   AND (msg.DATE_CREATED BETWEEN ... AND ...) [AND msg.CHANNEL_ID IN (...)] ORDER BY msg.DATE_CREATED
--   MirthUtil.GetChannels         : SELECT ID, NAME, DESCRIPTION, IS_ENABLED, VERSION, REVISION, LAST_MODIFIED, SOURCE_CONNECTOR,
--                                   DESTINATION_CONNECTORS, PROPERTIES, PREPROCESSING_SCRIPT, POSTPROCESSING_SCRIPT, DEPLOY_SCRIPT,
--                                   SHUTDOWN_SCRIPT FROM CHANNEL ORDER BY NAME
-- Run once in an empty database: psql -d mirth -f schema.sql

CREATE TABLE CHANNEL
(
    ID VARCHAR(255) NOT NULL PRIMARY KEY,
    NAME VARCHAR(40) NOT NULL,
    DESCRIPTION TEXT,
    IS_ENABLED SMALLINT,
    VERSION VARCHAR(40),
    REVISION VARCHAR(40),
    LAST_MODIFIED TIMESTAMP DEFAULT NOW(),
    SOURCE_CONNECTOR TEXT,
    DESTINATION_CONNECTORS TEXT,
    PROPERTIES TEXT,
    PREPROCESSING_SCRIPT TEXT,
    POSTPROCESSING_SCRIPT TEXT,
    DEPLOY_SCRIPT TEXT,
    SHUTDOWN_SCRIPT TEXT
);

CREATE TABLE MESSAGE
(
    ID SERIAL PRIMARY KEY,
    CHANNEL_ID VARCHAR(255) NOT NULL,
    CONNECTOR_NAME VARCHAR(255),
    DATE_CREATED TIMESTAMP NOT NULL,
    RAW_DATA TEXT
);

CREATE INDEX MESSAGE_INDEX1 ON MESSAGE (CHANNEL_ID, DATE_CREATED);
