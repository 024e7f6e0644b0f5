# Stand-in for the PnP.PowerShell module (SharePoint Online cmdlets), which needs a real tenant. Only the cmdlets and
# parameters that SharepointMigration's PsRunSpace and the service's SpMigrationActions.ps1 call. It keeps a small tenant (users, time zones, sites, webs, hub
# sites, lists, items, files, pages) in a JSON file: $env:PNP_TENANT_FILE, else tenant.json beside this file.
# It answers with the SharePointClient stand-in types (stubs/SharePointClient), loaded from beside SharepointMigration.dll.
# The connection is kept per process, as PnP.PowerShell does, since PsRunSpace opens a new runspace for each command.

if (-not ('Microsoft.SharePoint.Client.Web' -as [type])) {
    $sm = [AppDomain]::CurrentDomain.GetAssemblies() | Where-Object { $_.GetName().Name -eq 'SharepointMigration' } | Select-Object -First 1
    Add-Type -Path (Join-Path (Split-Path $sm.Location) 'SharePointClient.dll')
}

# Objects of PnP.PowerShell / PnP.Framework types that SharepointMigration reads by member name.
class PnPConnection { [string]$Url; [string]$User; [string]$ConnectionType }
class ThemeEntity { [string]$Theme; [string]$BackgroundImage; [string]$Font }
class PnPBatch { [System.Collections.Generic.List[scriptblock]]$Requests = [System.Collections.Generic.List[scriptblock]]::new(); [bool]$Executed }

function script:TenantPath { if ($env:PNP_TENANT_FILE) { $env:PNP_TENANT_FILE } else { Join-Path $PSScriptRoot 'tenant.json' } }
function script:Read-Tenant { Get-Content -Raw (TenantPath) | ConvertFrom-Json -AsHashtable }
function script:Save-Tenant($t) { ConvertTo-Json $t -Depth 32 | Set-Content -Path (TenantPath) }
function script:Norm([string]$u) { $u.TrimEnd('/').ToLowerInvariant() }
function script:RelUrl([string]$u) { ([uri]$u).AbsolutePath.TrimEnd('/') }
function script:SrvRel([string]$u) { $r = RelUrl $u; if ($r) { $r } else { '/' } }
function script:Conn {
    $c = [AppDomain]::CurrentDomain.GetData('PnPStub.Connection')
    if (-not $c) { throw 'There is currently no connection yet. Use Connect-PnPOnline to connect.' }
    $c
}
function script:Base64Url($o) { [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes(($o | ConvertTo-Json -Compress))).TrimEnd('=').Replace('+', '-').Replace('/', '_') }
function script:Pending {
    $p = [AppDomain]::CurrentDomain.GetData('PnPStub.Items')
    if ($null -eq $p) { $p = [System.Collections.Generic.List[object]]::new(); [AppDomain]::CurrentDomain.SetData('PnPStub.Items', $p) }
    , $p
}
# Every web of the tenant with its parent web and its site collection.
function script:Walk($webs, $parent, $site) {
    foreach ($w in $webs) {
        $s = if ($site) { $site } else { $w }
        [pscustomobject]@{ Web = $w; Parent = $parent; Site = $s }
        Walk $w.Webs $w $s
    }
}
function script:FindWeb($t, $url) { Walk $t.Sites | Where-Object { (Norm $_.Web.Url) -eq (Norm $url) } | Select-Object -First 1 }
function script:CurrentWeb($t) { $c = Conn; $n = FindWeb $t $c.Url; if (-not $n) { throw "Web $($c.Url) not found." }; $n }
function script:GetSite($t, $url) {
    $s = $t.Sites | Where-Object { (Norm $_.Url) -eq (Norm $url) } | Select-Object -First 1
    if (-not $s) { throw "Cannot get site $url." }; $s
}
function script:GetHub($t, $id) {
    $h = $t.Sites | Where-Object { $_.Hub -and ($_.Id -eq $id -or (Norm $_.Url) -eq (Norm $id) -or $_.Hub.Title -eq $id) } | Select-Object -First 1
    if (-not $h) { throw "Hub site $id not found." }; $h
}
function script:GetList($w, $title) {
    $l = $w.Lists | Where-Object { $_.Title -eq $title } | Select-Object -First 1
    if (-not $l) { throw "List '$title' does not exist at site with URL '$($w.Url)'." }; $l
}
function script:GetItem($l, $id) {
    $i = $l.Items | Where-Object { $_.Id -eq $id } | Select-Object -First 1
    if (-not $i) { throw 'Item does not exist. It may have been deleted by another user.' }; $i
}
function script:GetPage($w, $url) {
    $p = $w.Pages | Where-Object { $_.ServerRelativeUrl -eq $url } | Select-Object -First 1
    if (-not $p) { throw "File Not Found: $url" }; $p
}
function script:PutFile($w, $f) { $w.Files = @($w.Files | Where-Object { $_.ServerRelativeUrl -ne $f.ServerRelativeUrl }) + $f }
function script:NextId($l) { 1 + ($l.Items | ForEach-Object { $_.Id } | Measure-Object -Maximum).Maximum }
function script:IsAliasFree($t, $a) { -not (Walk $t.Sites | Where-Object { $_.Web.GroupAlias -eq $a -or (Norm $_.Web.Url) -eq (Norm "$($t.Url)/sites/$a") }) }
function script:ToWeb($n) {
    [Microsoft.SharePoint.Client.Web]@{ Id = $n.Web.Id; Title = $n.Web.Title; Url = $n.Web.Url; WebTemplate = $n.Web.Template
        Description = $n.Web.Description; Language = $n.Web.Lcid; HasUniqueRoleAssignments = [bool]$n.Web.HasUniqueRoleAssignments
        ParentWeb = $(if ($n.Parent) { [Microsoft.SharePoint.Client.WebInformation]@{ ServerRelativeUrl = SrvRel $n.Parent.Url } }) }
}
function script:ToItem($w, $l, $i) {
    $li = [Microsoft.SharePoint.Client.ListItem]@{ Id = $i.Id }
    foreach ($k in $i.Fields.Keys) { $li.FieldValues[$k] = $i.Fields[$k] }
    $li.FieldValues['ID'] = $i.Id
    $li.FieldValues['FileDirRef'] = (RelUrl $w.Url) + '/Lists/' + $l.Title
    (Pending).Add($li); $li
}
function script:ToHub($s) {
    [Microsoft.Online.SharePoint.TenantAdministration.HubSiteProperties]@{ ID = $s.Id; SiteId = $s.Id; SiteUrl = $s.Url; Title = $s.Hub.Title
        Description = $s.Hub.Description; LogoUrl = $s.Hub.LogoUrl; HideNameInNavigation = [bool]$s.Hub.HideNameInNavigation
        RequiresJoinApproval = [bool]$s.Hub.RequiresJoinApproval; EnablePermissionsSync = [bool]$s.Hub.EnablePermissionsSync }
}
function script:NewSite($t, [string]$url, $title, $template, $lcid, $extra) {
    if (FindWeb $t $url) { throw "A site already exists at url $url." }
    $s = @{ Id = [guid]::NewGuid().ToString(); Url = $url.TrimEnd('/'); Title = $title; Template = $template; Lcid = $(if ($lcid) { $lcid } else { 1033 })
        Owner = (Conn).User; DenyAddAndCustomizePages = 'Enabled'; HubSiteId = $null; Lists = @(); Files = @(); Pages = @(); Webs = @() }
    foreach ($k in $extra.Keys) { $s[$k] = $extra[$k] }
    $t.Sites += $s; Save-Tenant $t; $s.Url
}

# Connection
function Connect-PnPOnline { [CmdletBinding()] param([string]$Url, [pscredential]$Credentials)
    $t = Read-Tenant
    $u = $t.Users | Where-Object { $_.LoginName -eq $Credentials.UserName } | Select-Object -First 1
    if (-not $u -or $u.Password -cne $Credentials.GetNetworkCredential().Password) { throw 'AADSTS50126: Error validating credentials due to invalid username or password.' }
    if ((Norm $Url) -ne (Norm $t.Url) -and -not (FindWeb $t $Url)) { throw 'The remote server returned an error: (404) Not Found.' }
    $now = [DateTimeOffset]::UtcNow.ToUnixTimeSeconds()
    $token = "$(Base64Url @{ typ = 'JWT'; alg = 'none' }).$(Base64Url @{ aud = $t.Url; upn = $u.LoginName; name = $u.Title; iat = $now; exp = $now + 3600 })."
    [AppDomain]::CurrentDomain.SetData('PnPStub.Connection', @{ Url = $Url.TrimEnd('/'); User = $u.LoginName; Token = $token })
}
# The unsigned token of the connected user, minted at Connect-PnPOnline.
function Get-PnPAccessToken { [CmdletBinding()] param() (Conn).Token }
function Register-PnPManagementShellAccess { [CmdletBinding()] param() $t = Read-Tenant; $t.ManagementShellAccess = $true; Save-Tenant $t }
function Get-PnPConnection { [CmdletBinding()] param() $c = Conn; [PnPConnection]@{ Url = $c.Url; User = $c.User; ConnectionType = 'O365' } }
function Get-PnPContext { [CmdletBinding()] param() [Microsoft.SharePoint.Client.ClientContext]::new((Conn).Url) }
function Get-PnPUser { [CmdletBinding()] param([switch]$WithRightsAssignedDetailed)
    $null = Conn
    (Read-Tenant).Users | ForEach-Object { @{ Title = $_.Title; Email = $_.LoginName; LoginName = "i:0#.f|membership|$($_.LoginName)"; Groups = $_.Groups; Permissions = $_.Permissions } }
}

# Tenant sites, sub sites, time zones
function Get-PnPTenantSite { [CmdletBinding()] param([Alias('Url')][string]$Identity, [switch]$Detailed)
    $null = Conn
    (Read-Tenant).Sites | Where-Object { -not $Identity -or (Norm $_.Url) -eq (Norm $Identity) } | ForEach-Object {
        [pscustomobject]@{ Url = $_.Url; Title = $_.Title; Template = $_.Template; LocaleId = $_.Lcid; TimeZoneId = $_.TimeZone; Owner = $_.Owner
            HubSiteId = $_.HubSiteId; DenyAddAndCustomizePages = $_.DenyAddAndCustomizePages; Status = 'Active' } }
}
function Set-PnPTenantSite { [CmdletBinding()] param([string]$Url, [string[]]$Owners)
    $null = Conn; $t = Read-Tenant; $s = GetSite $t $Url
    $s.Admins = @(@($s.Admins) + $Owners | Where-Object { $_ } | Select-Object -Unique); Save-Tenant $t
}
function Set-PnPSite { [CmdletBinding()] param([string]$Identity, [bool]$DenyAndAddCustomizePages)
    $c = Conn; $t = Read-Tenant; $s = GetSite $t $(if ($Identity) { $Identity } else { $c.Url })
    $s.DenyAddAndCustomizePages = $(if ($DenyAndAddCustomizePages) { 'Enabled' } else { 'Disabled' }); Save-Tenant $t
}
function Get-PnPWeb { [CmdletBinding()] param() ToWeb (CurrentWeb (Read-Tenant)) }
function Get-PnPSubWeb { [CmdletBinding()] param([switch]$Recurse, [string[]]$Includes)
    $n = CurrentWeb (Read-Tenant)
    Walk $n.Web.Webs $n.Web $n.Site | Where-Object { $Recurse -or $_.Parent -eq $n.Web } | ForEach-Object { ToWeb $_ }
}
function Get-PnPTimeZoneId { [CmdletBinding()] param() (Read-Tenant).TimeZones | ForEach-Object { [pscustomobject]$_ } }

# Site creation
function Get-PnPIsSiteAliasAvailable { [CmdletBinding()] param([string]$Identity) $null = Conn; [pscustomobject]@{ IsAvailable = IsAliasFree (Read-Tenant) $Identity } }
function New-PnPSite { [CmdletBinding()] param([string]$Type, [string]$Title, [string]$Url, [string]$Alias, [string]$SiteAlias, [string]$Description, [switch]$IsPublic, [int]$Lcid, [string]$SiteDesign)
    $t = Read-Tenant
    if ($Type -eq 'TeamSite') {
        if (-not (IsAliasFree $t $Alias)) { throw "The alias $Alias is already in use." }
        $Url = "$($t.Url)/sites/$(if ($SiteAlias) { $SiteAlias } else { $Alias })"
    }
    $template = @{ TeamSite = 'GROUP#0'; CommunicationSite = 'SITEPAGEPUBLISHING#0'; TeamSiteWithoutMicrosoft365Group = 'STS#3' }[$Type]
    NewSite $t $Url $Title $template $Lcid @{ Description = $Description; GroupAlias = $Alias; IsPublic = [bool]$IsPublic; SiteDesign = $SiteDesign }
}
function New-PnPTenantSite { [CmdletBinding()] param([string]$Title, [string]$Url, [string]$Owner, [int]$TimeZone, [string]$Template, [int]$Lcid)
    $t = Read-Tenant
    if (-not ($t.TimeZones | Where-Object { $_.Id -eq $TimeZone })) { throw "Time zone $TimeZone is not valid." }
    NewSite $t $Url $Title $Template $Lcid @{ Owner = $Owner; TimeZone = $TimeZone }
}
function New-PnPWeb { [CmdletBinding()] param([string]$Title, [string]$Url, [string]$Template, [int]$Locale, [string]$Description, [switch]$BreakInheritance)
    $t = Read-Tenant; $n = CurrentWeb $t; $u = "$($n.Web.Url)/$Url"
    if (FindWeb $t $u) { throw "A site already exists at url $u." }
    $w = @{ Id = [guid]::NewGuid().ToString(); Url = $u; Title = $Title; Template = $Template; Description = $Description; Lcid = $Locale
        HasUniqueRoleAssignments = [bool]$BreakInheritance; Lists = @(); Files = @(); Pages = @(); Webs = @() }
    $n.Web.Webs += $w; Save-Tenant $t
    ToWeb ([pscustomobject]@{ Web = $w; Parent = $n.Web })
}

# Hub sites and associations
function Get-PnPHubSite { [CmdletBinding()] param([string]$Identity)
    $null = Conn; $t = Read-Tenant
    if ($Identity) { ToHub (GetHub $t $Identity) } else { $t.Sites | Where-Object { $_.Hub } | ForEach-Object { ToHub $_ } }
}
function Get-PnPHubSiteChild { [CmdletBinding()] param([string]$Identity)
    $null = Conn; $t = Read-Tenant; $h = GetHub $t $Identity
    $t.Sites | Where-Object { $_.HubSiteId -eq $h.Id -and $_.Url -ne $h.Url } | ForEach-Object { $_.Url }
}
function Register-PnPHubSite { [CmdletBinding()] param([string]$Site)
    $null = Conn; $t = Read-Tenant; $s = GetSite $t $Site
    if ($s.Hub) { throw 'This site is already a HubSite.' }
    $s.Hub = @{ Title = $s.Title }; $s.HubSiteId = $s.Id; Save-Tenant $t; ToHub $s
}
function Unregister-PnPHubSite { [CmdletBinding()] param([string]$Site)
    $null = Conn; $t = Read-Tenant; $h = GetHub $t $Site; $h.Remove('Hub')
    $t.Sites | Where-Object { $_.HubSiteId -eq $h.Id } | ForEach-Object { $_.HubSiteId = $null }; Save-Tenant $t
}
function Set-PnPHubSite { [CmdletBinding()] param([string]$Identity, [string]$Title, [bool]$HideNameInNavigation, [bool]$RequiresJoinApproval, [bool]$EnablePermissionsSync, [string]$Description, [string]$LogoUrl)
    $null = Conn; $t = Read-Tenant; $h = GetHub $t $Identity
    foreach ($k in $PSBoundParameters.Keys) { if ($k -ne 'Identity') { $h.Hub[$k] = $PSBoundParameters[$k] } }
    Save-Tenant $t
}
function Add-PnPHubSiteAssociation { [CmdletBinding()] param([string]$Site, [string]$HubSite)
    $null = Conn; $t = Read-Tenant; $s = GetSite $t $Site; $s.HubSiteId = (GetHub $t $HubSite).Id; Save-Tenant $t
}
function Remove-PnPHubSiteAssociation { [CmdletBinding()] param([string]$Site) $null = Conn; $t = Read-Tenant; (GetSite $t $Site).HubSiteId = $null; Save-Tenant $t }

# App catalog
function Register-PnPAppCatalogSite { [CmdletBinding()] param([string]$Url, [string]$Owner, [int]$TimeZoneId)
    $t = Read-Tenant
    if ($t.AppCatalogUrl) { throw "There is already an app catalog site at $($t.AppCatalogUrl)." }
    $t.AppCatalogUrl = New-PnPTenantSite -Title 'App Catalog' -Url $Url -Owner $Owner -TimeZone $TimeZoneId -Template 'APPCATALOG#0'
    $t.Sites = (Read-Tenant).Sites; Save-Tenant $t
}
function Add-PnPSiteCollectionAppCatalog { [CmdletBinding()] param([string]$Site) $null = Conn; $t = Read-Tenant; (GetSite $t $Site).AppCatalog = $true; Save-Tenant $t }
function Get-PnPTenantAppCatalogUrl { [CmdletBinding()] param() $null = Conn; (Read-Tenant).AppCatalogUrl }

# Theme
function Get-PnPTheme { [CmdletBinding()] param() $w = (CurrentWeb (Read-Tenant)).Web; if ($w.Theme) { [ThemeEntity]$w.Theme } }
function Set-PnPTheme { [CmdletBinding()] param([string]$ColorPaletteUrl, [string]$BackgroundImageUrl, [string]$FontSchemeUrl)
    $t = Read-Tenant; (CurrentWeb $t).Web.Theme = @{ Theme = $ColorPaletteUrl; BackgroundImage = $BackgroundImageUrl; Font = $FontSchemeUrl }; Save-Tenant $t
}

# Site templates: a JSON file of the current web's parts, by handler
function Get-PnPSiteTemplate { [CmdletBinding()] param([string]$Out, [string[]]$Handlers)
    $w = (CurrentWeb (Read-Tenant)).Web
    if (-not $Handlers) { $Handlers = [enum]::GetNames([PnP.Framework.Provisioning.Model.Handlers]) }
    $tpl = [ordered]@{ SourceUrl = RelUrl $w.Url; Handlers = $Handlers }
    if ('RegionalSettings' -in $Handlers) { $tpl.RegionalSettings = @{ Lcid = $w.Lcid; TimeZone = $w.TimeZone } }
    if ('Lists' -in $Handlers) { $tpl.Lists = @($w.Lists | ForEach-Object { @{ Title = $_.Title; DataRows = @() } }) }
    if ('Files' -in $Handlers) { $tpl.Files = @($w.Files) }
    if ('Pages' -in $Handlers) { $tpl.Pages = @($w.Pages) }
    if ('ComposedLook' -in $Handlers) { $tpl.ComposedLook = $w.Theme }
    ConvertTo-Json $tpl -Depth 32 | Set-Content -Path $Out
}
function Add-PnPDataRowsToSiteTemplate { [CmdletBinding()] param([string]$Path, [string]$List)
    $l = GetList (CurrentWeb (Read-Tenant)).Web $List
    $tpl = Get-Content -Raw $Path | ConvertFrom-Json -AsHashtable
    $tl = @($tpl.Lists) | Where-Object { $_.Title -eq $List } | Select-Object -First 1
    if (-not $tl) { $tl = @{ Title = $List }; $tpl.Lists = @($tpl.Lists | Where-Object { $_ }) + $tl }
    $tl.DataRows = @($l.Items | ForEach-Object { $_.Fields })
    ConvertTo-Json $tpl -Depth 32 | Set-Content -Path $Path
}
Set-Alias Add-PnPDataRowsToProvisioningTemplate Add-PnPDataRowsToSiteTemplate
function Invoke-PnPSiteTemplate { [CmdletBinding()] param([string]$Path)
    $t = Read-Tenant; $w = (CurrentWeb $t).Web; $tpl = Get-Content -Raw $Path | ConvertFrom-Json -AsHashtable
    $move = { param($u) (RelUrl $w.Url) + $u.Substring($tpl.SourceUrl.Length) }
    if ($tpl.RegionalSettings) { $w.Lcid = $tpl.RegionalSettings.Lcid; $w.TimeZone = $tpl.RegionalSettings.TimeZone }
    foreach ($tl in $tpl.Lists) {
        $l = $w.Lists | Where-Object { $_.Title -eq $tl.Title } | Select-Object -First 1
        if (-not $l) { $l = @{ Title = $tl.Title; Items = @() }; $w.Lists += $l }
        foreach ($row in $tl.DataRows) { $l.Items += @{ Id = NextId $l; Fields = $row } }
    }
    foreach ($f in $tpl.Files) { $f.ServerRelativeUrl = & $move $f.ServerRelativeUrl; PutFile $w $f }
    foreach ($p in $tpl.Pages) { $p.ServerRelativeUrl = & $move $p.ServerRelativeUrl; $w.Pages = @($w.Pages | Where-Object { $_.ServerRelativeUrl -ne $p.ServerRelativeUrl }) + $p }
    if ($tpl.ComposedLook) { $w.Theme = $tpl.ComposedLook }
    Save-Tenant $t
}

# Lists, items and files
function Get-PnPList { [CmdletBinding()] param() (CurrentWeb (Read-Tenant)).Web.Lists | ForEach-Object { [pscustomobject]@{ Title = $_.Title; ItemCount = @($_.Items).Count } } }
function Get-PnPListItem { [CmdletBinding()] param([string]$List, [int]$Id) $w = (CurrentWeb (Read-Tenant)).Web; $l = GetList $w $List; ToItem $w $l (GetItem $l $Id) }
function Add-PnPListItem { [CmdletBinding()] param([string]$List, [hashtable]$Values)
    $t = Read-Tenant; $w = (CurrentWeb $t).Web; $l = GetList $w $List
    $i = @{ Id = NextId $l; Fields = $Values }; $l.Items += $i; Save-Tenant $t; ToItem $w $l $i
}
function Set-PnPListItem { [CmdletBinding()] param([string]$List, [int]$Identity, [hashtable]$Values)
    $t = Read-Tenant; $w = (CurrentWeb $t).Web; $l = GetList $w $List; $i = GetItem $l $Identity
    foreach ($k in $Values.Keys) { $i.Fields[$k] = $Values[$k] }; Save-Tenant $t; ToItem $w $l $i
}
function New-PnPBatch { [CmdletBinding()] param() [PnPBatch]::new() }
function Invoke-PnPBatch { [CmdletBinding()] param($Batch) foreach ($r in $Batch.Requests) { $null = & $r }; $Batch.Requests.Clear(); $Batch.Executed = $true }
function Add-PnPAlert { [CmdletBinding()] param([string]$Title, [string]$List, $Frequency, $ChangeType, $DeliveryMethod, [string]$User, [string]$Filter, $Time)
    $t = Read-Tenant; $l = GetList (CurrentWeb $t).Web $List
    $l.Alerts = @($l.Alerts | Where-Object { $_ }) + @{ Title = $Title; Frequency = "$Frequency"; ChangeType = "$ChangeType"; DeliveryMethod = "$DeliveryMethod"
        User = $(if ($User) { $User } else { (Conn).User }); Filter = $Filter; Time = "$Time" }
    Save-Tenant $t
}
function Get-PnPProperty { [CmdletBinding()] param($ClientObject, [string]$Property)
    if ($Property -ne 'AttachmentFiles') { return $ClientObject.$Property }
    $w = (CurrentWeb (Read-Tenant)).Web; $dir = "$($ClientObject.FieldValues['FileDirRef'])/Attachments/$($ClientObject.Id)/"
    $w.Files | Where-Object { $_.ServerRelativeUrl.StartsWith($dir) } |
        ForEach-Object { [pscustomobject]@{ FileName = $_.ServerRelativeUrl.Substring($dir.Length); ServerRelativeUrl = $_.ServerRelativeUrl } }
}
# Sends the attachments added to list items since the last query.
function Invoke-PnPQuery {
    [CmdletBinding()] param()
    $t = Read-Tenant; $w = (CurrentWeb $t).Web; $p = Pending
    foreach ($li in $p) {
        foreach ($a in @($li.AttachmentFiles | Where-Object { $_ -is [Microsoft.SharePoint.Client.AttachmentCreationInformation] })) {
            $ms = [IO.MemoryStream]::new(); $a.ContentStream.CopyTo($ms)
            PutFile $w @{ ServerRelativeUrl = "$($li.FieldValues['FileDirRef'])/Attachments/$($li.Id)/$($a.FileName)"; Content = [Convert]::ToBase64String($ms.ToArray()) }
            $null = $li.AttachmentFiles.Remove($a)
        }
    }
    $p.Clear(); Save-Tenant $t
}
function Add-PnPFile { [CmdletBinding()] param([string]$Path, [string]$Folder, [string]$NewFileName, [hashtable]$Values)
    $t = Read-Tenant; $w = (CurrentWeb $t).Web
    $name = if ($NewFileName) { $NewFileName } else { Split-Path $Path -Leaf }
    $dir = if ($Folder.StartsWith('/')) { $Folder.TrimEnd('/') } else { (RelUrl $w.Url) + '/' + $Folder.Trim('/') }
    $f = @{ ServerRelativeUrl = "$dir/$name"; Content = [Convert]::ToBase64String([IO.File]::ReadAllBytes($Path)); Fields = $Values }
    PutFile $w $f; Save-Tenant $t
    [pscustomobject]@{ Name = $name; ServerRelativeUrl = $f.ServerRelativeUrl }
}
function Get-PnPFile { [CmdletBinding()] param([string]$Url, [string]$Path, [string]$FileName, [switch]$AsFile)
    $f = Walk (Read-Tenant).Sites | ForEach-Object { $_.Web.Files } | Where-Object { $_.ServerRelativeUrl -eq $Url } | Select-Object -First 1
    if (-not $f) { throw 'File Not Found.' }
    if (-not $FileName) { $FileName = Split-Path $Url -Leaf }
    [IO.File]::WriteAllBytes((Join-Path $Path $FileName), [Convert]::FromBase64String($f.Content))
}

# Wiki pages and web parts
function Get-PnPWikiPageContent { [CmdletBinding()] param([string]$ServerRelativePageUrl) (GetPage (CurrentWeb (Read-Tenant)).Web $ServerRelativePageUrl).Content }
function Add-PnPWikiPage { [CmdletBinding()] param([string]$ServerRelativePageUrl, [string]$Content)
    $t = Read-Tenant; $w = (CurrentWeb $t).Web
    if ($w.Pages | Where-Object { $_.ServerRelativeUrl -eq $ServerRelativePageUrl }) { throw "A file with the name $ServerRelativePageUrl already exists." }
    $w.Pages += @{ ServerRelativeUrl = $ServerRelativePageUrl; Content = $Content; WebParts = @() }; Save-Tenant $t
}
function Set-PnPWikiPageContent { [CmdletBinding()] param([string]$ServerRelativePageUrl, [string]$Content)
    $t = Read-Tenant; (GetPage (CurrentWeb $t).Web $ServerRelativePageUrl).Content = $Content; Save-Tenant $t
}
function script:AddWebPart($url, $wp) {
    $t = Read-Tenant; $p = GetPage (CurrentWeb $t).Web $url
    $wp.Id = [guid]::NewGuid().ToString()
    if ($wp.Xml -match '(?:<Title>|name="Title"[^>]*>)([^<]*)<') { $wp.Title = $Matches[1] }
    $p.WebParts = @($p.WebParts) + $wp; Save-Tenant $t
}
function Add-PnPWebPartToWikiPage { [CmdletBinding()] param([string]$ServerRelativePageUrl, [int]$Row, [int]$Column, [string]$Xml)
    AddWebPart $ServerRelativePageUrl @{ Xml = $Xml; Row = $Row; Column = $Column }
}
function Add-PnPWebPartToWebPartPage { [CmdletBinding()] param([string]$ServerRelativePageUrl, [string]$ZoneId, [int]$ZoneIndex, [string]$Xml)
    AddWebPart $ServerRelativePageUrl @{ Xml = $Xml; ZoneId = $ZoneId; ZoneIndex = $ZoneIndex }
}
function Get-PnPWebPart { [CmdletBinding()] param([string]$ServerRelativePageUrl) (GetPage (CurrentWeb (Read-Tenant)).Web $ServerRelativePageUrl).WebParts | ForEach-Object { [pscustomobject]$_ } }
function Get-PnPWebPartXml { [CmdletBinding()] param([string]$ServerRelativePageUrl, [string]$Identity)
    $wp = (GetPage (CurrentWeb (Read-Tenant)).Web $ServerRelativePageUrl).WebParts | Where-Object { $_.Id -eq $Identity -or $_.Title -eq $Identity } | Select-Object -First 1
    if (-not $wp) { throw "Web part $Identity not found." }; $wp.Xml
}

Export-ModuleMember -Function *-PnP* -Alias *
