/*
 * Gives each supported table an integer code that identifies it. The codes fall into separate
 * ranges: case tables from 1 to 35, global case tables from 1000 to 1022, and client tables from
 * 2000 to 2006. The markers None (0) and All (10000) sit outside all three ranges. Every code is
 * currently unique. C# would still accept a duplicate value, and its name lookup would then be
 * ambiguous, so a new table needs an unused code in its range.
 */
namespace SocialMap.Core.Data
{
    /// <summary> 
    /// Обертка для имени таблицы и её кода.
    /// </summary>
    public enum SM_DataTables
    {
        // Перечень таблиц поддерживаемых на Данный момент
        symptoms = 1021,
        /// <summary>
        /// Case table codes run from 1 to 35, and 33 is unused. Declaration order does not follow
        /// the codes: print_forms is 35 but is listed before print_form_groups at 6, and symptoms
        /// (1021) at the top belongs to the global range.
        /// </summary>
        objects_case = 1,
        lines_case = 2,
        trackbars_linescase = 3,
        trackbargroups_elements_mapping = 4,
        trackbars_trackbargroups_mapping = 5,
        print_forms = 35,
        print_form_groups = 6,
        print_form_groups_mapping = 7,
        cases_base_user_roles_default = 8,
        indicatorgroups_elements_mapping = 9,
        indicators = 10,
        indicators_indicatorgroups_mapping = 11,
        indicator_groups = 12,
        trackbars = 13,
        trackbar_groups = 14,
        objectscase_objectsgroupscase_mapping = 15,
        relation_types = 16,
        objectsgroups = 17,
        linescase_realationtypes_mapping = 34,
        objects = 18,
        generations = 19,
        shapes = 20,
        shapes_object = 21,
        property_window = 22,
        property_window_groups = 23,
        rights = 24,
        case_roles = 25,
        case_roles_rights_mapping = 26,
        socialmap = 27,
        user_groups = 28,
        trackbar_colors = 29,
        usergrouprights = 30,
        historyphases = 31,
        property_window_mapping = 32,

        // Специальные таблицы.
        // Таблицы, которые используются для индентификации глобальных таблиц случая
        objects_aspects_mapping = 1000,
        aspects = 1001,
        cases_base_roles_creators = 1002,
        indicator_case = 1003,
        trackbars_objectscase = 1004,
        objects_anamnesis = 1005,
        objectsgroups_case = 1006,
        generations_case = 1007,
        cases = 1008,
        history = 1009,
        lines_anamnesis = 1010,
        last_connected = 1011,
        case_hypothesis = 1012,
        cases_base_user_roles = 1013,
        combobox_elements = 1014,
        diseases = 1015,
        users = 1016,
        user_config = 1017,
        user_groups_rights_mapping = 1018,
        user_groups_mapping = 1019,
        documents = 1020,
        /// <summary>
        /// cases_base takes 1022, which follows symptoms at 1021. Together they close the global
        /// range from 1000 to 1022 without gaps.
        /// </summary>
        cases_base = 1022,


        // Таблица которая не существует и является плохой для идентификации
        None = 0,

        /// <summary>
        /// At 10000, All lies above every table range, so it cannot collide with a table code.
        /// </summary>
        All = 10000,


        // Таблицы клиента
        client_groups = 2000,
        /// <summary>
        /// Client codes skip 2001 and 2002, so these two are still free in the client range.
        /// </summary>
        client_group_mapping = 2003,
        client_objects = 2004,
        client_anamnesis = 2005,

        // Таблицы клиента
        client_fromcases = 2006,
    }
}
