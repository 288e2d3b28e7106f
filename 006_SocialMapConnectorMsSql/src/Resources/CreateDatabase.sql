-- The SocialMap database on SQL Server at database version 2.3.4.30 (SM_Data.SM_DBVersion): one table
-- per table of the element schema (SocialMap.Core, Resources/DatenSchemaSocialMap.xsd) with its columns
-- and primary key, the print forms of the default data and the password (MD5 hash) of the users.
-- SM_MSSQLConnector runs it on the first connection to an empty database, then writes the default data
-- of the XML connector (001_SocialMap/src/Connector/Xml/Resources) into it, with the socialmap row
-- that holds the database version.

CREATE TABLE [aspects] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [aspect_name] nvarchar(max),
    [aspect_image] nvarchar(max)
);
CREATE TABLE [socialmap] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [version] nvarchar(max),
    [date] datetime,
    [dbversion] nvarchar(max)
);
CREATE TABLE [objects] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [figure] nvarchar(max),
    [fk_shapes] nvarchar(max),
    [fk_generations] nvarchar(max),
    [gender] nvarchar(max),
    [role] nvarchar(max),
    [draworder] int,
    [creation_order_on_open] smallint
);
CREATE TABLE [generations] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [generationname] nvarchar(max),
    [displayorder] int,
    [standard] bit
);
CREATE TABLE [objectsgroups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [groupname] nvarchar(max),
    [grouptype] nvarchar(max),
    [linecolor] int,
    [fillcolor] int
);
CREATE TABLE [shapes] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [shapetype] nvarchar(max),
    [shapevalues] nvarchar(max)
);
CREATE TABLE [shapes_object] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objects] nvarchar(max),
    [fk_shapes] nvarchar(max)
);
CREATE TABLE [property_window_groups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [elementtyp] nvarchar(max),
    [groupname] nvarchar(max),
    [groupdisplayorder] int,
    [headervisible] bit,
    [icon] nvarchar(max)
);
CREATE TABLE [property_window] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_propertywindowgroups] nvarchar(max),
    [fk_objects] nvarchar(max),
    [elementproperty] nvarchar(max),
    [controltyp] nvarchar(max),
    [controlformat] nvarchar(max),
    [access] tinyint,
    [clientmangament] bit,
    [genogram] bit,
    [genogram_anamnesis] bit,
    [genogram_displayorder] int,
    [socialmap] bit,
    [socialmap_anamnesis] bit,
    [socialmap_displayorder] int,
    [schema] nvarchar(max),
    [schema_value] nvarchar(max)
);
CREATE TABLE [property_window_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [elementtyp] nvarchar(max),
    [fk_objects] nvarchar(max),
    [fk_propertywindow] nvarchar(max),
    [fk_propertywindow_from] nvarchar(max),
    [fk_propertywindow_to] nvarchar(max)
);
CREATE TABLE [print_forms] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [name] nvarchar(max)
);
CREATE TABLE [print_form_groups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [name] nvarchar(max)
);
CREATE TABLE [print_form_groups_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [name] nvarchar(max)
);
CREATE TABLE [relation_types] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [id] smallint,
    [relationname] nvarchar(max),
    [displayorder] smallint,
    [linecolor] int,
    [linestype] nvarchar(max),
    [linethickness] int,
    [drawstyle] nvarchar(max),
    [visible] bit,
    [multiuse] bit,
    [hasperiod] bit,
    [defaultgenogramtype] bit,
    [defaultsocialmaptype] bit,
    [childrelationtype] bit,
    [parentrelationtype] bit,
    [qualityrelationtype] bit,
    [show_icon_on_relation] bit,
    [fk_objects] nvarchar(max)
);
CREATE TABLE [trackbar_colors] (
    [groupkey] nvarchar(max),
    [start] int,
    [end] int,
    [color] int,
    [criticalstate] int,
    [sortorder] int
);
CREATE TABLE [trackbars] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [name] nvarchar(max),
    [minval] int,
    [maxval] int,
    [defaultval] int,
    [methodbinding] nvarchar(max),
    [fk_trackbarcolor] nvarchar(max),
    [fk_relationtypes] nvarchar(max)
);
CREATE TABLE [trackbar_groups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [groupname] nvarchar(max)
);
CREATE TABLE [trackbars_trackbargroups_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_trackbars] nvarchar(max),
    [fk_trackbargroups] nvarchar(max),
    [displayorder] tinyint,
    [standard] bit
);
CREATE TABLE [trackbargroups_elements_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_trackbargroups] nvarchar(max),
    [fk_objects] nvarchar(max),
    [elementtyp] nvarchar(max)
);
CREATE TABLE [indicator_groups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [groupname] nvarchar(max)
);
CREATE TABLE [indicators] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [indicatorname] nvarchar(max),
    [fk_propertywindow] nvarchar(max),
    [fk_trackbars] nvarchar(max)
);
CREATE TABLE [indicators_indicatorgroups_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_indicator] nvarchar(max),
    [fk_indicatorgroups] nvarchar(max),
    [displayorder] tinyint
);
CREATE TABLE [indicatorgroups_elements_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_indicatorgroups] nvarchar(max),
    [fk_objects] nvarchar(max),
    [elementtyp] nvarchar(max)
);
CREATE TABLE [historyphases] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [phasename] nvarchar(max),
    [image] nvarchar(max),
    [jobdirection] int
);
CREATE TABLE [rights] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [rightname] nvarchar(max)
);
CREATE TABLE [case_roles] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [role_name] nvarchar(max),
    [displayorder] int
);
CREATE TABLE [case_roles_rights_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_caseroles] nvarchar(max),
    [fk_rights] nvarchar(max)
);
CREATE TABLE [cases_base_roles_creators] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_caseroles] nvarchar(max),
    [fk_createablecaseroles] nvarchar(max)
);
CREATE TABLE [cases_base_user_roles_default] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_caseroles] nvarchar(max),
    [fk_users] nvarchar(max),
    [is_removeable] bit
);
CREATE TABLE [diseases] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [name] nvarchar(max),
    [icd10] nvarchar(max)
);
CREATE TABLE [combobox_elements] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY
);
CREATE TABLE [users] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [username] nvarchar(max),
    [anrede] nvarchar(max),
    [titel] nvarchar(max),
    [vorname] nvarchar(max),
    [nachname] nvarchar(max),
    [firma] nvarchar(max),
    [strasse] nvarchar(max),
    [plz] nvarchar(max),
    [ort] nvarchar(max),
    [land] nvarchar(max),
    [disabled] bit,
    [password] nvarchar(max)
);
CREATE TABLE [user_groups] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [groupname] nvarchar(max)
);
CREATE TABLE [user_groups_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_users] nvarchar(max),
    [fk_usergroups] nvarchar(max)
);
CREATE TABLE [user_groups_rights_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_usergroups] nvarchar(max),
    [fk_rights] nvarchar(max)
);
CREATE TABLE [user_config] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_users] nvarchar(max),
    [application] nvarchar(max),
    [plugin] nvarchar(max),
    [name] nvarchar(max),
    [value] nvarchar(max)
);
CREATE TABLE [last_connected] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_users] nvarchar(max),
    [maschinename] nvarchar(max),
    [windowsuser] nvarchar(max)
);
CREATE TABLE [cases_base] (
    [pk_cases_base] nvarchar(36) NOT NULL PRIMARY KEY,
    [case_name] nvarchar(max),
    [record_key] nvarchar(max),
    [fk_aspects] nvarchar(max),
    [fk_inserted] nvarchar(max),
    [fk_updated] nvarchar(max),
    [is_closed] bit,
    [inserted] datetime,
    [updated] datetime
);
CREATE TABLE [cases] (
    [guid] nvarchar(max),
    [fk_cases_base] nvarchar(36) NOT NULL PRIMARY KEY,
    [description] nvarchar(max),
    [recordkey] nvarchar(max),
    [fk_aspects] nvarchar(max),
    [fk_socialmap] nvarchar(max),
    [somapuser] nvarchar(max),
    [ts_cases] datetime
);
CREATE TABLE [cases_base_user_roles] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_cases_base] nvarchar(max),
    [fk_caseroles] nvarchar(max),
    [fk_users] nvarchar(max),
    [somapuser] nvarchar(max),
    [t_lastupdate] datetime
);
CREATE TABLE [history] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_cases] nvarchar(max),
    [fk_historyphases] nvarchar(max),
    [fk_socialmap] nvarchar(max),
    [fk_history] nvarchar(max),
    [imported] bit,
    [somapuser] nvarchar(max),
    [state_information] nvarchar(max),
    [t_orginal] datetime,
    [total_scalefactor] float,
    [ts_history] datetime,
    [visiblehistory] bit,
    [youngwelfareofficeid] nvarchar(max)
);
CREATE TABLE [case_hypothesis] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_history] nvarchar(max),
    [longdescription] nvarchar(max),
    [somapuser] nvarchar(max),
    [t_lastchange] datetime
);
CREATE TABLE [objects_case] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_history] nvarchar(max),
    [fk_objects] nvarchar(max),
    [fk_container] nvarchar(max),
    [fk_orginal] nvarchar(max),
    [fk_generationscase] nvarchar(max),
    [fk_propertywindow] nvarchar(max),
    [position_x] int,
    [position_y] int,
    [visible] bit,
    [objects_id] nvarchar(max),
    [thirdpartyobjectsid] nvarchar(max),
    [somapuser] nvarchar(max),
    [saving_ignore] bit DEFAULT 0
);
CREATE TABLE [objects_anamnesis] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objectscase] nvarchar(max),
    [fk_propertywindow] nvarchar(max),
    [value] nvarchar(max),
    [show_icon] bit,
    [thirdpartycontent] bit,
    [somapuser] nvarchar(max),
    [t_save] datetime,
    [t_lastchange] datetime
);
CREATE TABLE [lines_case] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_startobjectscase] nvarchar(max),
    [fk_endobjectscase] nvarchar(max),
    [fk_parentlinescase] nvarchar(max),
    [viewstyle] smallint,
    [visible] bit,
    [fk_container] nvarchar(max),
    [fk_history] nvarchar(max),
    [fk_original] nvarchar(max),
    [somapuser] nvarchar(max),
    [saving_ignore] bit DEFAULT 0
);
CREATE TABLE [lines_anamnesis] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_linescase] nvarchar(max),
    [fk_propertywindow] nvarchar(max),
    [value] nvarchar(max),
    [somapuser] nvarchar(max),
    [t_save] datetime,
    [t_lastchange] datetime,
    [ts_linesanamnesis] datetime
);
CREATE TABLE [linescase_realationtypes_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_linescase] nvarchar(max),
    [fk_relationstypes] nvarchar(max),
    [relationdescription] nvarchar(max),
    [somapuser] nvarchar(max),
    [ts_linescaserelationtypesmapping] datetime
);
CREATE TABLE [trackbars_objectscase] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objectscase] nvarchar(max),
    [fk_trackbarmapping] nvarchar(max),
    [value] real,
    [visible_on_screen] bit,
    [description] nvarchar(max),
    [displayorder] int,
    [is_changed] bit,
    [somapuser] nvarchar(max)
);
CREATE TABLE [trackbars_linescase] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_linescase] nvarchar(max),
    [fk_trackbarmapping] nvarchar(max),
    [value] real,
    [visible_on_screen] bit,
    [description] nvarchar(max),
    [displayorder] int,
    [is_changed] bit,
    [somapuser] nvarchar(max)
);
CREATE TABLE [objectsgroups_case] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_history] nvarchar(max),
    [fk_objectsgroups] nvarchar(max),
    [description] nvarchar(max),
    [grouporder] smallint,
    [somapuser] nvarchar(max)
);
CREATE TABLE [objectscase_objectsgroupscase_mapping] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objectscase] nvarchar(max),
    [fk_objectsgroupscase] nvarchar(max),
    [somapuser] nvarchar(max)
);
CREATE TABLE [generations_case] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_history] nvarchar(max),
    [fk_generations] nvarchar(max),
    [fk_container] nvarchar(max),
    [generationtext] nvarchar(max),
    [somapuser] nvarchar(max)
);
CREATE TABLE [indicator_case] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objectscase] nvarchar(max),
    [fk_linescase] nvarchar(max),
    [fk_indicators] nvarchar(max),
    [value] nvarchar(max),
    [somapuser] nvarchar(max)
);
CREATE TABLE [symptoms] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_objectscase] nvarchar(max),
    [fk_symptom_objectscase] nvarchar(max),
    [somapuser] nvarchar(max)
);
CREATE TABLE [documents] (
    [guid] nvarchar(36) NOT NULL PRIMARY KEY,
    [fk_history] nvarchar(max),
    [fk_objectscase] nvarchar(max),
    [fk_linescase] nvarchar(max),
    [filename] nvarchar(max),
    [extension] nvarchar(max),
    [directory] nvarchar(max),
    [content] nvarchar(max),
    [description] nvarchar(max),
    [filesize] bigint,
    [creationdate] datetime,
    [lastchangedate] datetime,
    [somapuser] nvarchar(max)
);
