using System.Data;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    public class SM_LoadIndicators : IProgramDataLoad
    {
        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        /// <summary>
        /// Prioridade da carga 
        /// 
        /// Quanto menor, maior a prioridade, sendo: 0 = prioridade máxima e 65535 = prioridade mínima
        /// </summary>
        public ushort sm_priotity { get { return 1080; } }

        /// <summary>
        /// Essa informação indica se realmente é para carregar os dados desse componente
        /// </summary>
        public bool sm_isLoadable { get { return true; } }

        /// <summary>
        /// Instância do gerenciador de idiomas
        /// </summary>
        public Language sm_language { get { return Language.Instance(); } }

        /// <summary>
        /// Informação dos dados do componente
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get 
            {
                if (this._sm_perspectiveData == null)
                {
                    // Cached after the first non-null result. If the lookup returns null or
                    // another type, the next access tries again. Needs sm_data to be set before
                    // the first access.
                    this._sm_perspectiveData = this.sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                }

                return this._sm_perspectiveData;
            }
        }

        public void sm_load()
        {
            // Carregando a informação de idioma para o componente 
            if (sm_fullLoading)
            {
                // This runs before the null checks, so translations are requested on a full load
                // even when no data can be read.
                this.sm_language.sm_loadFileAsync("SocialMap.Core.Data.SM_Data.Indicators.lang.xml");
            }

            // Returning here leaves sm_isLoaded false.
            if (sm_elementData == null) { return; }
            if (sm_connector == null) { return; }

            // Table names come from the enum member names. The structures table must be added
            // before the group loop below, which reads it by that name.
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadIndicatorGroups, null), SM_DataTables.indicator_groups.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadIndicators, null), SM_DataTables.indicators.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadIndicatorGroupsElementsMapping, null), SM_DataTables.indicatorgroups_elements_mapping.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadIndicatorsIndicatorGroupsMapping, null), SM_DataTables.indicators_indicatorgroups_mapping.ToString());

            // Carregando a informação dos grupos dos indicadores 
            if(sm_fullLoading && sm_data != null )
            {
                for (int index = 0; index < this.sm_elementData.Tables[SM_DataTables.indicator_groups.ToString()].Rows.Count; index++)
                {
                    SM_IndicatorGroupDefinition group = new SM_IndicatorGroupDefinition();
                    group.sm_perspectiveData = this.sm_perspectiveData;
                    // A group is kept only when sm_load accepts its row. Rejected rows are
                    // skipped, so the group list can be shorter than the structure table.
                    if (group.sm_load(this.sm_elementData.Tables[SM_DataTables.indicator_groups.ToString()].Rows[index]))
                    {
                        this.sm_perspectiveData.sm_indicatorsData.sm_indicatorGroups.Add(group);
                    }
                }
            }

            // Only reached after every table is read and, on a full load, every group is built.
            this.sm_isLoaded = true;
        }

        // Nome da chave de tradução para esse componente 
        public string sm_translationKey { get { return "indicators"; } }


        /// <summary>
        /// Informação se o componente terminou sua carga
        /// </summary>
        public bool sm_isLoaded { get; private set; }
        
        /// <summary>
        /// Variável de leitura dos dados
        /// </summary>
        public IDataConnector sm_connector { get; set; }

        /// <summary>
        /// Versão mínima do core
        /// </summary>
        public System.Version minimumCoreVersion { get { return new System.Version(2, 2, 0, 0); } }

        /// <summary>
        /// Nome do componente
        /// </summary>
        public string name { get { return "indicatorsinitializer"; } }

        /// <summary>
        /// Variável para determinar se o componente vai realizar a ler a base de dados completa
        /// </summary>
        public bool sm_fullLoading { get; set; }

        /// <summary>
        /// Informação do Dataset do elemento
        /// </summary>
        public DataSet sm_elementData { get; set; }

        /// <summary>
        /// Guid do usuário que está logado
        /// </summary>
        public string sm_userGuid { get; set; }

        /// <summary>
        /// Guid do aspecto usado no programa 
        /// </summary>
        public string sm_aspectGuid { get; set; }

        /// <summary>
        /// Informações referente aos dados em memória 
        /// </summary>
        public SM_Data sm_data { get; set; }

        /// <summary>
        /// Janela principal do sistema 
        /// </summary>
        public SM_Window sm_window { get; set; }

        /// <summary>
        /// Retorna o nome do componente
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Finalizando as variáveis do data load
        /// </summary>
        public void Dispose()
        {
            // This only drops the references and does not dispose the connector or data set.
            this.sm_elementData = null;
            this.sm_connector = null;            
            // After an explicit Dispose the finalizer is skipped, so the cleanup runs once.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Limpando as variáveis do component
        /// </summary>
        ~SM_LoadIndicators()
        {
            this.Dispose();
        }

    }
}
