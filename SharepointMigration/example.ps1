# Example: load SharepointMigration.dll and call it against the PnP PowerShell stand-in in stubs/.
# Build first: dotnet build SharepointMigration/SharepointMigration.csproj ; then: pwsh SharepointMigration/example.ps1
$env:PSModulePath = (Join-Path (Split-Path $PSScriptRoot) 'stubs') + [IO.Path]::PathSeparator + $env:PSModulePath
Add-Type -Path (Join-Path $PSScriptRoot 'bin/Debug/net10.0/SharepointMigration.dll')
$tenant = 'https://contoso.sharepoint.example'
$ps = [SharepointMigration.PsRunSpace]::new()
try { $ps.connectPnpOnline($tenant, 'admin@contoso.example', (ConvertTo-SecureString 'guess' -AsPlainText -Force)) }
catch { "Refused admin@contoso.example: $($_.Exception.InnerException.Message)" }
$ps.connectPnpOnline($tenant, 'admin@contoso.example', (ConvertTo-SecureString 'Admin#2024' -AsPlainText -Force))
$sites = $ps.getTenantSite()
"$($sites.Count) sites in $($tenant):"
$sites | ForEach-Object { "  $($_.Title) <$($_.Url)> $($_.Template)" }
$ps.getHubSites() | ForEach-Object { "Hub site: $($_.title) <$($_.siteUrl)>, associated: $($ps.getAssociatedSites($_.siteUrl) -join ', ')" }
$ps.Dispose()
