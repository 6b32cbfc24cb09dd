-- Stand-in for the database of an InterSystems Ensemble engine (on MariaDB): only the tables and columns that the
-- Almevan Ensemble connector (Almevan.Connectors.Ensemble, data access connection type "Ensemble") reads, in the exact case of its
-- queries (table and database names are case-sensitive on Linux).
--   EnsembleProvider.GetQuery   : SELECT msg.RawContent, msg.ID FROM EnsLib_HL7.Message msg, Ens.MessageHeader hd
--                                 WHERE (hd.MessageBodyId = msg.ID) AND (hd.TimeCreated BETWEEN {ts '...'} AND {ts '...'})
--                                 [AND ((hd.SourceConfigName IN (...)) OR (hd.TargetConfigName IN (...)))] ORDER BY msg.ID
--   EnsembleUtil (resources lblEnsembleAllInterfacesQuery, lblEnsembleAllItemsQuery): ID, Source, Target, Name, FullName,
--                                 Settings, Production FROM Ensemble_Data, in the database the connection names
--                                 (an interface: Source and Target item names, FullName; an item: Name, Settings,
--                                 Source and Target empty)
-- Run once on an empty server: mariadb < schema.sql (the database connection then names the database ensemble).

CREATE DATABASE EnsLib_HL7;
CREATE DATABASE Ens;
CREATE DATABASE ensemble;

CREATE TABLE EnsLib_HL7.Message
(
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RawContent LONGTEXT
);

CREATE TABLE Ens.MessageHeader
(
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MessageBodyId BIGINT NOT NULL,
    TimeCreated DATETIME NOT NULL,
    SourceConfigName VARCHAR(128),
    TargetConfigName VARCHAR(128),
    INDEX MessageHeader_TimeCreated (TimeCreated)
);

CREATE TABLE ensemble.Ensemble_Data
(
    ID VARCHAR(128) NOT NULL PRIMARY KEY,
    Source VARCHAR(128) NULL,
    Target VARCHAR(128) NULL,
    Name VARCHAR(128) NOT NULL DEFAULT '',
    FullName VARCHAR(255) NOT NULL DEFAULT '',
    Settings TEXT,
    Production VARCHAR(128)
);
