# The Sp_ actions of SpMigrationClaims.json: each takes the input that CommandsController built
# ($InputJson) and does its work with the public calls of SharepointMigration.dll, which the
# action's command has loaded. Each answers with a JSON string.

function Connect-Sp([string] $Url, [string] $UserName, [string] $Password) {
    $ps = [SharepointMigration.PsRunSpace]::new()
    try { $ps.connectPnpOnline($Url, $UserName, (ConvertTo-SecureString $Password -AsPlainText -Force)) } catch { throw $_.Exception.InnerException }
    $ps
}

function Get-SiteStatusName($SourceSiteUrl, $TargetSiteUrl) {
    $info = [SharepointMigration.common.MigrateInfo]@{ SourceSiteUrl = $SourceSiteUrl; TargetSiteUrl = $TargetSiteUrl }
    "$([SharepointMigration.MigrationHistory]::GetOrCreateSiteStatusFile($info).ID).json"
}

# Copies each source site of SharePointSiteSettings to its target: the source's template (with
# the rows of its lists), a new target site where NewSiteSetting asks for one, the template
# applied there; the list counts go to the site's status file. Before each site the run checks
# that its job instance is still there (Sp_StopMigration removes it); it removes it when done.
function Invoke-SpMigrateSharePoint([string] $InputJson) {
    $info = [Newtonsoft.Json.JsonConvert]::DeserializeObject($InputJson, [SharepointMigration.common.SharePointInfo])
    try { $sites = foreach ($s in $info.SharePointSiteSettings) {
        if (-not [Common.JobManager]::Instances.ContainsKey($info.JobId)) { $stopped = $true; break }
        $migrate = [SharepointMigration.common.MigrateInfo]@{ JobId = $info.JobId; SourceSiteUrl = $s.SourceSiteUrl; TargetSiteUrl = $s.TargetSiteUrl; Handlers = $s.Handlers }
        $statusName = Get-SiteStatusName $s.SourceSiteUrl $s.TargetSiteUrl
        $template = Join-Path ([SharepointMigration.MigrationHistory]::StatusFolderPath) ($statusName -replace 'json$', 'template.json')
        $source = Connect-Sp $s.SourceSiteUrl $info.SourceUsername $info.SourcePassword
        $sourceWeb = @($source.ExecuteScript('Get-PnPWeb'))[0]
        $source.getSiteTemplate($template, [System.Collections.Generic.List[PnP.Framework.Provisioning.Model.Handlers]]@($s.Handlers)).Wait()
        $sourceLists = @($source.GetPnPList())
        $sourceLists | ForEach-Object { $source.addRowstoProvisioningTemplate($template, $_.Title) }
        if ($s.NewSiteSetting) {
            $tenant = Connect-Sp $s.NewSiteSetting.TenantUrl $info.TargetUsername $info.TargetPassword
            $null = $tenant.CreateSite($migrate, $s.NewSiteSetting, $s.TargetSiteType, $sourceWeb, $info.TargetUsername)
        }
        $target = Connect-Sp $s.TargetSiteUrl $info.TargetUsername $info.TargetPassword
        $target.applyProvisioningTemplate($template)
        $status = [SharepointMigration.MigrationHistory]::CreateStatusFile($statusName, $migrate)
        $status.List = [System.Collections.Generic.List[SharepointMigration.common.ListDetails]]@(@($target.GetPnPList()) | ForEach-Object {
            $title = $_.Title
            [SharepointMigration.common.ListDetails]@{ ListName = $title; LastModifiedTime = [datetime]::UtcNow; MigratedDataRowsCount = $_.ItemCount
                TotalDataRows = ($sourceLists | Where-Object Title -eq $title | Select-Object -First 1).ItemCount }
        })
        $null = [SharepointMigration.MigrationHistory]::WriteDataToStatus($statusName, $status)
        $s.TargetSiteUrl
    } }
    finally { $null = [Common.JobManager]::ManageSPJobInstance((@{ Command = 'deleteInstance'; instanceKey = $info.JobId } | ConvertTo-Json)) }
    $runStatus = if ($stopped) { [SharepointMigration.common.Constant]::MigrationStoppedStatus } else { [SharepointMigration.common.Constant]::completedStatus }
    @{ JobId = $info.JobId; migratedSites = @($sites); Status = $runStatus } | ConvertTo-Json -Compress
}

# Copies the files named in Documents (server-relative URLs) from the source site to the same
# folder of the target site and records each in the site's file status.
function Invoke-SpMigrateDocuments([string] $InputJson) {
    $info = $InputJson | ConvertFrom-Json
    [SharepointMigration.MigrationHistory]::CreateFileJsonIfNotExists()
    $site = [SharepointMigration.MigrationHistory]::GetSiteInfoFromFileJson($info.SourceSiteUrl, $info.TargetSiteUrl)
    $null = [SharepointMigration.MigrationHistory]::CreateStatusFileJsonIfNotExists($site.ID)
    $source = Connect-Sp $info.SourceSiteUrl $info.SourceUsername $info.SourcePassword
    $info.Documents | ForEach-Object { $null = $source.GetPnPFile($_) }
    $target = Connect-Sp $info.TargetSiteUrl $info.TargetUsername $info.TargetPassword
    $sourcePath = ([uri]$info.SourceSiteUrl).AbsolutePath.TrimEnd('/')
    $files = foreach ($url in $info.Documents) {
        $folder = ([uri]$info.TargetSiteUrl).AbsolutePath.TrimEnd('/') + (Split-Path $url.Substring($sourcePath.Length) -Parent).Replace('\', '/')
        $target.AddPnPFile((Join-Path ([SharepointMigration.common.Constant]::DocumentDownloadPath) (Split-Path $url -Leaf)), $folder)
        [SharepointMigration.MigrationHistory]::AddFileStatus($site.ID, [SharepointMigration.common.StatusFile]@{ FileName = $url; Status = [SharepointMigration.common.Constant]::UploadStatus })
        "$folder/$(Split-Path $url -Leaf)"
    }
    @{ migratedFiles = @($files) } | ConvertTo-Json -Compress
}

function Invoke-SpUserValidation([string] $InputJson) {
    $user = $InputJson | ConvertFrom-Json
    try {
        $null = Connect-Sp $user.tenantUrl $user.UserName $user.Password
        @{ isValid = $true; message = "Connected to $($user.tenantUrl)" } | ConvertTo-Json -Compress
    }
    catch {
        @{ isValid = $false; message = $_.Exception.Message } | ConvertTo-Json -Compress
    }
}

function Get-SpMigrationStatus([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    [Newtonsoft.Json.JsonConvert]::SerializeObject([SharepointMigration.MigrationHistory]::GetMigrationInfo((Get-SiteStatusName $request.SourceSiteUrl $request.TargetSiteUrl)))
}
